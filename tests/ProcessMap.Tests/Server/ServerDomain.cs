using System;
using System.IO;

namespace ProcessMap.Tests.Server
{
	/// <summary>
	/// Runs test code in an application domain of its own whose configuration holds the se.beldavia/ProcessMap
	/// section, so that it gets its own ServerDataFactory built from the configured DataServiceFactory.
	/// The code hands its result back with AppDomain.CurrentDomain.SetData("result", ...).
	/// </summary>
	internal static class ServerDomain
	{
		private const string ConfigTemplate = @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <sectionGroup name=""se.beldavia"">
      <section name=""ProcessMap"" type=""ProcessMap.Server.Configuration.ProcessMapConfigurationSection, ProcessMap.Server""/>
    </sectionGroup>
  </configSections>
  <se.beldavia>
    <ProcessMap>
      <appSettings>
        <add key=""DataServiceFactory"" value=""{0}""/>
        <add key=""DefaultDataServiceIdentifier"" value=""default""/>
      </appSettings>
    </ProcessMap>
  </se.beldavia>
</configuration>";

		public static object Run(CrossAppDomainDelegate action, string dataServiceFactory = "ProcessMap.Tests.Server.TestDataServiceFactory, ProcessMap.Tests")
		{
			string configFile = Path.Combine(Path.GetTempPath(), "pm-server-test-" + Guid.NewGuid().ToString("N") + ".config");
			File.WriteAllText(configFile, string.Format(ConfigTemplate, dataServiceFactory));
			var setup = new AppDomainSetup {ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile};
			AppDomain domain = AppDomain.CreateDomain("server-test", null, setup);
			try
			{
				domain.DoCallBack(action);
				return domain.GetData("result");
			}
			finally
			{
				AppDomain.Unload(domain);
				File.Delete(configFile);
			}
		}
	}
}
