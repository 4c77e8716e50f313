using System;
using ProcessMap.Client;
using Xunit;

namespace ProcessMap.Tests.Data
{
	/// <summary>ClientApplication is static: these tests run alone, so that they do not change it under other tests.</summary>
	[CollectionDefinition("ClientApplication launch parameters", DisableParallelization = true)]
	public class ClientApplicationCollection
	{
	}

	[Collection("ClientApplication launch parameters")]
	public class ClientApplicationTests
	{
		[Fact]
		public void LaunchUrlIsReadFromTheCommandLine()
		{
			// As the launcher pages build it: every value url-encoded once (SharePoint encodes its item url before).
			string itemUrl = Uri.EscapeDataString("http://127.0.0.1:8080/sites/pm/Maps/Map 1");
			string url = "http://127.0.0.1:8080/_layouts/ProcessMap/client/ProcessMap3.application?itemName=" + Uri.EscapeDataString(itemUrl)
				+ "&verticalline=800&horizontalline=600&epiPageId=42&serverUrl=" + Uri.EscapeDataString("http://127.0.0.1:8080/_layouts/ProcessMap")
				+ "&lang=sv-SE";

			ClientApplication.Initialize(new[] { "-v", url });

			Assert.Equal(itemUrl, ClientApplication.Filename);
			Assert.Equal("800", ClientApplication.VerticalLine);
			Assert.Equal("600", ClientApplication.HorizontalLine);
			Assert.Equal(42, ClientApplication.PageId);
			Assert.Equal("sv-SE", ClientApplication.Language);
			Assert.Equal("http://127.0.0.1:8080/_layouts/ProcessMap/ProcessMapService.asmx", ClientApplication.ServiceUrl);
		}
	}
}
