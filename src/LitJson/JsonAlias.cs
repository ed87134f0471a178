using System;

namespace LitJson
{
    /// <summary>
    /// The attributed element may be seriliazed and deserialized with the alias defined in <see cref="Alias" />.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAlias : Attribute
    {
        /// <summary>
        /// Creates a new JsonAlias attribute
        /// </summary>
        /// <param name="aliasName">Alias to use while de/serializing json data\objects</param>
        /// <param name="acceptOriginalName">
        /// <![CDATA[If true, the original name of the element will still be accepted when it's deserialized (<see cref="Alias" />))]]>
        /// </param>
        public JsonAlias(string aliasName, bool acceptOriginalName = false)
        {
            Alias = aliasName;
            AcceptOriginal = acceptOriginalName;
        }

        /// <summary>
        /// The alias to use for this element
        /// </summary>
        public string Alias { get; private set; }

        /// <summary>
        /// If true, the name of the element will still be accepted when it's deserialized <see cref="Alias" />
        /// </summary>
        public bool AcceptOriginal { get; private set; }
    }
}
