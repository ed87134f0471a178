using System;

namespace LitJson
{
    /// <summary>
    /// Explicitly indicates that the fields/property you mark in your class will be included in the serialization
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonInclude : Attribute
    {
        /// <summary>
        /// Creates a new JsonInclude attribute
        /// </summary>
        public JsonInclude()
        {
        }
    }
}
