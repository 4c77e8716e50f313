using System;
using System.IO;
using ProcessMap.Tests.Support;

namespace ProcessMap.Tests.EPiServerPlugins
{
	/// <summary>
	/// Runs test code in an application domain of its own (so the plug-ins' statics start fresh) whose configuration
	/// is the web.config of a site folder made for the run: the se.beldavia/ProcessMap section pointing the data service
	/// of the EPiServer plug-ins at folders below it, and the broken-link job's settings.
	/// The code finds the folder in AppDomain data "site" and hands its result back in "result".
	/// </summary>
	internal static class EPiSiteDomain
	{
		private const string AppSettings = @"
    <add key=""DataServiceFactory"" value=""ProcessMap.EPiServer75.Core.DataServiceFactory, ProcessMap.EPiServer75""/>
    <add key=""XMLDataPath"" value=""{0}/Maps/""/>
    <add key=""TemplateFolder"" value=""{0}/Templates""/>
    <add key=""PendingPath"" value=""{0}/pending""/>
    <add key=""PublishedPath"" value=""{0}/published""/>
    <add key=""ProcessMapPageTypeIDs"" value=""10""/>
    <add key=""BrokenLinksResponsibleMailAddress"" value=""webmaster@localhost""/>
    <add key=""BrokenLinksFromMailAddress"" value=""processmap@localhost""/>
    <add key=""BrokenLinksOutputDirectory"" value=""{0}/BrokenLinks""/>";

		public static object Run(CrossAppDomainDelegate action)
		{
			return Sites.RunInDomain(site =>
			{
				Directory.CreateDirectory(Path.Combine(site, "Templates"));
				return Sites.Config(string.Format(AppSettings, site));
			}, action);
		}
	}
}
