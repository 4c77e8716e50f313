/*
 * Supplies the in-memory data service that the server tests name in their configuration. The
 * factory keeps one TestDataService per service URL in a static dictionary. Every request for a
 * URL in the same application domain therefore gets the same object and sees the maps saved
 * earlier. Maps are plain XML strings keyed by identifier. Members the tests do not use throw
 * NotSupportedException or return empty results, and images are drawn from the stored XML by
 * ServerDataFactory.
 */
using System;
using System.Collections.Generic;
using Beldavia.License;
using ProcessMap.Server;
using ProcessMap.Server.Common;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Tests.Server
{
	/// <summary>
	/// The DataServiceFactory the test configuration names: one in-memory data service per service url.
	/// </summary>
	public class TestDataServiceFactory : IServerDataServiceFactory
	{
		/// <summary>
		/// Static, so it lives as long as its application domain. Each new domain the tests create
		/// starts with its own empty copy.
		/// </summary>
		public static readonly Dictionary<string, TestDataService> Services = new Dictionary<string, TestDataService>();

		public IServerDataService GetService(string serviceUrl)
		{
			// The first request for a URL creates its service, and later requests return that same
			// instance.
			if (!Services.ContainsKey(serviceUrl))
			{
				Services.Add(serviceUrl, new TestDataService(serviceUrl));
			}
			return Services[serviceUrl];
		}
	}

	/// <summary>
	/// A data service over maps held in memory; images are drawn the way the CMS data services draw them.
	/// </summary>
	public class TestDataService : ServerDataServiceBase
	{
		public readonly Dictionary<string, string> Maps = new Dictionary<string, string>();
		public readonly string Url;

		public TestDataService(string url) { Url = url; }

		/// <summary>
		/// An identifier that was never saved throws KeyNotFoundException from the dictionary.
		/// </summary>
		public override string LoadProcessMap(string identifier) { return Maps[identifier]; }
		/// <summary>
		/// Overwrites any earlier XML for the identifier and returns the identifier unchanged. The
		/// SOAP test reads that value back as SaveProcessMapResult.
		/// </summary>
		public override string SaveProcessMap(string identifier, string xmlDefinition) { Maps[identifier] = xmlDefinition; return identifier; }
		public override EditorConfiguration GetConfiguration() { return new EditorConfiguration(); }
		public override void SaveConfiguration(EditorConfiguration configuration) { throw new NotSupportedException(); }
		public override ProcessMapItemTemplate GetTemplate(int templateId) { return null; }
		public override ProcessMapItemTemplate[] GetTemplates(int[] templateId) { return new ProcessMapItemTemplate[0]; }
		public override InitObject GetInitObject(string mapName) { throw new NotSupportedException(); }
		public override string GetProcessMapName(string identifier) { return identifier; }
		public override string DiagnosticsTest() { throw new NotSupportedException(); }
		public override ProcessMapPage[] GetPageCollection() { return new ProcessMapPage[0]; }
		public override DateTime Ping() { return DateTime.Now; }
		public override string ProcessMapXmlDataPath { get { return "maps"; } }
		public override string ProcessMapBasePath { get { return "_layouts/ProcessMap"; } }
		public override ProcessMapItemTemplateList GetAllTemplates() { return new ProcessMapItemTemplateList(); }
		public override ProcessMapImageData GetProcessMapImageData(string identifier)
		{
			// Loads the stored XML, which throws for an unknown identifier, and lets the shared
			// factory draw it.
			return ServerDataFactory.Instance.CreateProcessMapImageData(LoadProcessMap(identifier));
		}

		public override ImageData GetDocumentTypeImageData(DocumentTypes documentType)
		{
			// Rebuilds the table from the embedded document-type images on every call. AddImage is
			// given each resource name and its bytes, and a type without an image yields null
			// rather than throwing.
			var images = new Dictionary<DocumentTypes, ImageData>();
			foreach (KeyValuePair<string, byte[]> image in ResourceUtil.GetDocumentTypeImages())
			{
				images.AddImage(image.Key, image.Value);
			}
			return images.ContainsKey(documentType) ? images[documentType] : null;
		}
		/// <summary>
		/// The license is validated before its data is read.
		/// </summary>
		public override LicenseData GetLicenseData() { LicenseRuntime.ValidateLicense(null); return LicenseRuntime.GetLicenseData(null); }
		public override string[] GetAllLanguages() { return new[] {"en"}; }
		public override List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage) { throw new NotSupportedException(); }
		public override ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage) { throw new NotSupportedException(); }
	}
}
