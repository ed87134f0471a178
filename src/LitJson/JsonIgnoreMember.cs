using System;
using System.Collections.Generic;

namespace LitJson
{
    /// <summary>
    /// Specify a 'whitelist' or 'blacklist' of member names to add additional functionality to this class.
    /// </summary>
    /// <remarks>
    /// A whitelist will exclude/ignore any non-listed fields from de/serialization.
    /// A blacklist will ignore the fields listed from de/serialization.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class JsonIgnoreMember : Attribute
    {
        /// <summary>
        /// Adds a new instance of a JsonIgnoreMember attribute for the specified field-names
        /// </summary>
        /// <param name="members">Parameter list of field-names</param>
        public JsonIgnoreMember(params string[] members) : this((ICollection<string>)members)
        {
            
        }

        /// <summary>
        /// Adds a new instance of a JsonIgnoreMember attribute for the specified field-names
        /// </summary>
        /// <param name="members">Collection of field-names</param>
        public JsonIgnoreMember(ICollection<string> members)
        {
            // When a class ignores a single member, it probably ignores more than one.
            // Using a HashSet, we can later 'join' collected instances of this attribute.
            Members = new HashSet<string>(members);
        }

        /// <summary>
        /// Collection of field-names
        /// </summary>
        public HashSet<string> Members {
            get; private set;
        }
    }
}
