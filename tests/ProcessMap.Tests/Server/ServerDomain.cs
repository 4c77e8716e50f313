using System;
using ProcessMap.Tests.Support;

namespace ProcessMap.Tests.Server
{
	/// <summary>
	/// Runs test code in an application domain of its own whose configuration holds the se.beldavia/ProcessMap
	/// section, so that it gets its own ServerDataFactory built from the configured DataServiceFactory.
	/// The code hands its result back with AppDomain.CurrentDomain.SetData("result", ...).
	/// </summary>
	internal static class ServerDomain
	{
		internal static string WebConfig(string dataServiceFactory)
		{
			return Sites.Config(@"
    <add key=""DataServiceFactory"" value=""" + dataServiceFactory + @"""/>
    <add key=""DefaultDataServiceIdentifier"" value=""default""/>").Replace("</appSettings>",
				@"</appSettings><linkPlugins><add type=""ProcessMap.Tests.Server.TestLinkPlugin, ProcessMap.Tests""/></linkPlugins>");
		}

		public static object Run(CrossAppDomainDelegate action, string dataServiceFactory = "ProcessMap.Tests.Server.TestDataServiceFactory, ProcessMap.Tests")
		{
			return Sites.RunInDomain(site => WebConfig(dataServiceFactory), action);
		}
	}
}
