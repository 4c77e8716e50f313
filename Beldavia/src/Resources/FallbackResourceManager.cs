using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Beldavia.Resources
{
    /// <summary>
    /// Reads resources embedded in an assembly. A name that matches no resource exactly falls back
    /// to the resource whose name ends with "." + the name (case-insensitive).
    /// </summary>
    public static class FallbackResourceManager
    {
        /// <summary>
        /// The text of the resource (encoding taken from its byte order mark, else UTF-8), or null
        /// when there is none.
        /// </summary>
        public static string ReadResource(string resourceName, Assembly assembly)
        {
            using (Stream stream = Open(resourceName, assembly))
            {
                if (stream == null)
                {
                    return null;
                }
                using (var reader = new StreamReader(stream, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The bytes of the resource, or null when there is none.
        /// </summary>
        public static byte[] ReadBinaryResource(string resourceName, Assembly assembly)
        {
            using (Stream stream = Open(resourceName, assembly))
            {
                if (stream == null)
                {
                    return null;
                }
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    return buffer.ToArray();
                }
            }
        }

        private static Stream Open(string resourceName, Assembly assembly)
        {
            Stream stream = assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                return stream;
            }
            string fallback = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("." + resourceName, StringComparison.OrdinalIgnoreCase));
            return fallback != null ? assembly.GetManifestResourceStream(fallback) : null;
        }
    }
}
