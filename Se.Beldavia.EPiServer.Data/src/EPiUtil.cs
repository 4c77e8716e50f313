/*
 * Reads the version of the EPiServer assembly under a given web root and maps scheduler date parts
 * to short codes. EPiVersion loads bin\episerver.dll below WebRootPath on first read and caches
 * its version string. The static GetShortScheduleDatePart needs no instance.
 */
using System;
using EPiServer;
using static EPiServer.Global;
using EPiServer.PlugIn;
using EPiServer.DataAccess;
using EPiServer.Core;
using EPiServer.Scheduler;
using System.Reflection;
using System.Security.Policy;
using System.Security.Permissions;

namespace Se.Beldavia.EPiServer.Data
{
    public class EPiUtil
    {
        private string _epiVersion;
        private string _webRootPath;

        public string EPiVersion
        {
            get {
                // While the cache is null, each read tries the load again. The path is built by
                // plain concatenation, so WebRootPath must not end in a backslash: C:\site gives
                // C:\site\bin\episerver.dll.
                if (_epiVersion == null)
                {
                    Assembly asm = Assembly.LoadFrom(WebRootPath + "\\bin\\episerver.dll");
                    if (asm != null)
                    {
                        _epiVersion = asm.GetName().Version.ToString();
                    }
                }
                return _epiVersion; 
            }
        }

        public string WebRootPath
        {
            get { return _webRootPath; }
        }

        public EPiUtil(string webRootPath)
        {
            _webRootPath = webRootPath;
        }

        public static string GetShortScheduleDatePart(ScheduledDatePartEnum datePart)
        {
            switch (datePart)
            {
                case ScheduledDatePartEnum.Second:
                    return "ss";
                case ScheduledDatePartEnum.Minute:
                    return "mi";
                case ScheduledDatePartEnum.Hour:
                    return "hh";
                case ScheduledDatePartEnum.Date:
                    return "dd";
                case ScheduledDatePartEnum.Week:
                    return "wk";
                case ScheduledDatePartEnum.Month:
                    return "mm";
                case ScheduledDatePartEnum.Year:
                    return "yy";
                // Any value not listed, including a number outside the enum, maps to an empty
                // string.
                default:
                    return "";
            }
        }
    }
}
