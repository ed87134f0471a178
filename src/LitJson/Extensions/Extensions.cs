namespace LitJson.Extensions {
    /// <summary>
    /// Extensions class to add Extension methods to the JsonWriter class
    /// </summary>
    public static class Extensions {

        /// <summary>
        /// Extension method to write a name/value pair with a name as a string and value as a long
        /// </summary>
        public static void WriteProperty(this JsonWriter w, string name, long value) {
            w.WritePropertyName(name);
            w.Write(value);
        }

        /// <summary>
        /// Extension method to write a name/value pair with a name as a string and value as a string
        /// </summary>
        public static void WriteProperty(this JsonWriter w, string name, string value) {
            w.WritePropertyName(name);
            w.Write(value);
        }

        /// <summary>
        /// Extension method to write a name/value pair with a name as a string and value as a bool
        /// </summary>
        public static void WriteProperty(this JsonWriter w, string name, bool value) {
            w.WritePropertyName(name);
            w.Write(value);
        }

        /// <summary>
        /// Extension method to write a name/value pair with a name as a string and value as a double
        /// </summary>
        public static void WriteProperty(this JsonWriter w, string name, double value) {
            w.WritePropertyName(name);
            w.Write(value);
        }
    }
}
