using System;

namespace LitJson
{
    /// <summary>
    /// The specified property/field will be ignored when de/serializing Json data (depending on the value in <see cref="Usage" />)
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnore : Attribute
    {
        /// <summary>
        /// Creates a new JsonIgnore attribute with default behaviour (ignore when serializing and deserializing)
        /// </summary>
        public JsonIgnore()
        {
            Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
        }

        /// <summary>
        /// Creates a new JsonIgnore attribute with a specified behaviour
        /// </summary>
        /// <param name="usage">When de/serializing Json, does this property/field want to be ignored</param>
        public JsonIgnore(JsonIgnoreWhen usage)
        {
            Usage = usage;
        }

        /// <summary>
        /// Defines whether the property/field in question should be ignored when de/serialized
        /// </summary>
        public JsonIgnoreWhen Usage { get; private set; }
    }
}
