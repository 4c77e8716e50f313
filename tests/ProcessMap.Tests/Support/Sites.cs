using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Xunit;

namespace ProcessMap.Tests.Support
{
	/// <summary>What the tests of the plug-ins share: a configured application domain, and sites run by web/server.sh.</summary>
	internal static class Sites
	{
		/// <summary>The root of the repository.</summary>
		public static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

		/// <summary>A web.config with the se.beldavia/ProcessMap section holding <paramref name="appSettings"/>, and the image handler.</summary>
		public static string Config(string appSettings)
		{
			return @"<?xml version=""1.0""?>
<configuration>
  <configSections>
    <sectionGroup name=""se.beldavia"">
      <section name=""ProcessMap"" type=""ProcessMap.Server.Configuration.ProcessMapConfigurationSection, ProcessMap.Server""/>
    </sectionGroup>
  </configSections>
  <se.beldavia><ProcessMap><appSettings>" + appSettings + @"
  </appSettings></ProcessMap></se.beldavia>
  <system.web>
    <httpHandlers><add verb=""GET,HEAD"" path=""*/ProcessMapImage.axd"" type=""ProcessMap.Server.ProcessMapImageHandler, ProcessMap.Server""/></httpHandlers>
  </system.web>
</configuration>";
		}

		/// <summary>
		/// Runs test code in an application domain of its own (so statics start fresh) whose configuration file is
		/// <paramref name="config"/> given a fresh temporary folder. The code finds that folder in AppDomain data "site"
		/// and hands its result back in "result".
		/// </summary>
		public static object RunInDomain(Func<string, string> config, CrossAppDomainDelegate action)
		{
			string site = Path.Combine(Path.GetTempPath(), "pm-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(site);
			string file = Path.Combine(site, "web.config");
			File.WriteAllText(file, config(site));
			var setup = new AppDomainSetup {ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file};
			AppDomain domain = AppDomain.CreateDomain("test", null, setup);
			try
			{
				domain.SetData("site", site);
				domain.DoCallBack(action);
				return domain.GetData("result");
			}
			finally
			{
				AppDomain.Unload(domain);
				Directory.Delete(site, true);
			}
		}

		/// <summary>Runs web/server.sh start or stop over the sites below <paramref name="root"/>, one site on the given port.</summary>
		public static void Script(string command, string root, string portVariable, string port)
		{
			var info = new ProcessStartInfo("bash", Path.Combine(Repository, "web/server.sh") + " " + command) {UseShellExecute = false};
			info.EnvironmentVariables["PM_WEB_DIR"] = root;
			info.EnvironmentVariables["PM_RUN_DIR"] = Path.Combine(root, ".run");
			info.EnvironmentVariables[portVariable] = port;
			using (Process process = Process.Start(info))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}

		/// <summary>Calls <paramref name="method"/> of the ProcessMap SOAP service at <paramref name="url"/>; returns the answer.</summary>
		public static string Soap(string url, string method, string body)
		{
			const string ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";
			var client = new WebClient();
			client.Headers.Add("Content-Type", "text/xml; charset=utf-8");
			client.Headers.Add("SOAPAction", "\"" + ns + method + "\"");
			return client.UploadString(url, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + method
				+ " xmlns=\"" + ns + "\">" + body + "</" + method + "></soap:Body></soap:Envelope>");
		}

		/// <summary>Copies a folder, following links, without the sub folders named in <paramref name="skip"/>.</summary>
		public static void Copy(string from, string to, params string[] skip)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string folder in Directory.GetDirectories(from))
			{
				if (Array.IndexOf(skip, Path.GetFileName(folder)) < 0) Copy(folder, Path.Combine(to, Path.GetFileName(folder)), skip);
			}
		}
	}
}
