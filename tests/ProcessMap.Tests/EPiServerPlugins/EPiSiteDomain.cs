using System;
using System.IO;

namespace ProcessMap.Tests.EPiServerPlugins
{
	/// <summary>
	/// Runs test code in an application domain of its own (so the plug-ins' statics start fresh) whose configuration
	/// is the web.config of a site folder made for the run: the se.beldavia/ProcessMap section pointing the data service
	/// of the EPiServer plug-ins at folders below it, and the broken-link job's settings.
	/// The code finds the folder in AppDomain data "site", the caller's data in "data", and hands its result back in "result".
	/// </summary>
	internal static class EPiSiteDomain
	{
		private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <sectionGroup name=""se.beldavia"">
      <section name=""ProcessMap"" type=""ProcessMap.Server.Configuration.ProcessMapConfigurationSection, ProcessMap.Server""/>
    </sectionGroup>
  </configSections>
  <se.beldavia><ProcessMap><appSettings>
    <add key=""DataServiceFactory"" value=""ProcessMap.EPiServer75.Core.DataServiceFactory, ProcessMap.EPiServer75""/>
    <add key=""XMLDataPath"" value=""{0}/Maps/""/>
    <add key=""TemplateFolder"" value=""{0}/Templates""/>
    <add key=""PendingPath"" value=""{0}/pending""/>
    <add key=""PublishedPath"" value=""{0}/published""/>
    <add key=""ProcessMapPageTypeIDs"" value=""10""/>
    <add key=""BrokenLinksResponsibleMailAddress"" value=""webmaster@localhost""/>
    <add key=""BrokenLinksFromMailAddress"" value=""processmap@localhost""/>
    <add key=""BrokenLinksOutputDirectory"" value=""{0}/BrokenLinks""/>
  </appSettings></ProcessMap></se.beldavia>
</configuration>";

		public static object Run(CrossAppDomainDelegate action, object data = null)
		{
			string site = Path.Combine(Path.GetTempPath(), "pm-epi-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(site, "Templates"));
			string config = Path.Combine(site, "web.config");
			File.WriteAllText(config, string.Format(WebConfig, site));
			var setup = new AppDomainSetup {ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config};
			AppDomain domain = AppDomain.CreateDomain("epi-test", null, setup);
			try
			{
				domain.SetData("site", site);
				domain.SetData("data", data);
				domain.DoCallBack(action);
				return domain.GetData("result");
			}
			finally
			{
				AppDomain.Unload(domain);
				Directory.Delete(site, true);
			}
		}
	}
}
