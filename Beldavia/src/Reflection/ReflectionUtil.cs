using System;
using System.Linq;
using System.Reflection;

namespace Beldavia.Reflection
{
    /// <summary>
    /// Reflection helpers.
    /// </summary>
    public static class ReflectionUtil
    {
        /// <summary>
        /// The types of <paramref name="assembly"/>; when some can't be loaded, the ones that can.
        /// </summary>
        public static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }

    /// <summary>
    /// Assembly identity helpers.
    /// </summary>
    public static class AssemblyUtil
    {
        /// <summary>
        /// The public key token of <paramref name="assembly"/> as 16 lower-case hex digits, as
        /// written in assembly names and configuration; "null" for an unsigned assembly.
        /// </summary>
        public static string GetAssemblyPublickKeyToken(Assembly assembly)
        {
            byte[] token = assembly.GetName().GetPublicKeyToken();
            if (token == null || token.Length == 0)
            {
                return "null";
            }
            return string.Concat(token.Select(b => b.ToString("x2")));
        }
    }
}
