using System;

namespace LitJson
{
    /// <summary>
    /// When a <see cref="JsonIgnore" /> attribute ignores its property/field
    /// </summary>
    [Flags]
    public enum JsonIgnoreWhen
    {
        Serializing = 1,
        Deserializing = 2
    }
}
