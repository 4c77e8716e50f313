// Stand-in for SharePoint: the farm's content store. The whole farm lives in memory; when the appSettings key
// "SharePoint.StoreFolder" names a folder, it is saved there (farm.bin) on every update and read back on start, so
// sites, lists and files survive between requests, processes and restarts.
namespace Microsoft.SharePoint
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;
    using Microsoft.SharePoint.Administration;

    internal static class SPStore
    {
        internal static readonly object Sync = new object();

        // The settings are read once, on first use of the store.
        internal static readonly string StoreFolder = Setting("SharePoint.StoreFolder");
        internal static readonly string WebApplicationName = Setting("SharePoint.WebApplicationName");
        internal static readonly string WebApplicationPath = Setting("SharePoint.WebApplicationPath");
        internal static readonly string SetupPath = Setting("SharePoint.SetupPath");

        private static SPFarm farm;
        private static DateTime stamp;

        private static string FilePath
        {
            get
            {
                if (string.IsNullOrEmpty(StoreFolder))
                {
                    return null;
                }
                return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StoreFolder), "farm.bin");
            }
        }

        /// <summary>The farm; read again when another process has saved the store since it was last read.</summary>
        internal static SPFarm Farm
        {
            get
            {
                lock (Sync)
                {
                    string file = FilePath;
                    if (file != null && File.Exists(file) && (farm == null || File.GetLastWriteTimeUtc(file) != stamp))
                    {
                        stamp = File.GetLastWriteTimeUtc(file);
                        using (FileStream stream = File.OpenRead(file))
                        {
                            farm = (SPFarm)new BinaryFormatter().Deserialize(stream);
                        }
                    }
                    return farm ?? (farm = new SPFarm());
                }
            }
        }

        internal static void Save()
        {
            lock (Sync)
            {
                string file = FilePath;
                if (file == null || farm == null)
                {
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                string temp = file + ".tmp";
                using (FileStream stream = File.Create(temp))
                {
                    new BinaryFormatter().Serialize(stream, farm);
                }
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                File.Move(temp, file);
                stamp = File.GetLastWriteTimeUtc(file);
            }
        }

        /// <summary>
        /// An appSettings value. Outside a hosted application (a test that sets its own HttpContext), Mono's web
        /// configuration cannot be read, so the context is put aside while the program's own config is read.
        /// </summary>
        private static string Setting(string key)
        {
            HttpContext context = HttpContext.Current;
            if (context != null && HttpRuntime.AppDomainAppId == null)
            {
                HttpContext.Current = null;
            }
            try
            {
                return ConfigurationManager.AppSettings[key];
            }
            finally
            {
                HttpContext.Current = context;
            }
        }

        /// <summary>Server-relative, unescaped path of an absolute or server-relative URL, without a trailing '/'.</summary>
        internal static string PathOf(string url)
        {
            Uri uri;
            string path = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme.StartsWith("http") ? Uri.UnescapeDataString(uri.AbsolutePath) : url;
            int query = path.IndexOfAny(new[] { '?', '#' });
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            path = "/" + path.Trim('/');
            return path;
        }

        /// <summary>True when path equals prefix or lies below it (case-insensitive, on a '/' boundary).</summary>
        internal static bool IsUnder(string path, string prefix)
        {
            if (prefix == "/")
            {
                return true;
            }
            return path.Equals(prefix, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase);
        }

        internal static string Combine(string serverRelative, string relative)
        {
            string path = (serverRelative.TrimEnd('/') + "/" + relative.Trim('/')).TrimEnd('/');
            return path.Length == 0 ? "/" : path;
        }
    }
}
