/*
 * Calls the server's ProcessMap web service over SOAP, with one wrapper method for each web
 * method. Each wrapper passes its arguments, in declared order, to the inherited Invoke under its
 * own method name. It then casts element 0 of the returned array to its return type. The method
 * attributes make every call a document/literal wrapped request whose SOAPAction is the shared
 * namespace followed by the method name. The url given to the constructor is the only state, and
 * all calls go to it.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Client
{
	/// <summary>
	/// The SOAP client of the server's ProcessMapService.asmx: every call is a SOAP 1.1 request to
	/// <see cref="SoapHttpClientProtocol.Url"/>; server errors come back as SoapException.
	/// </summary>
	[WebServiceBinding(Name = "ProcessMapServiceSoap", Namespace = Ns)]
	public class ProcessMapServiceClient : SoapHttpClientProtocol, IDataService, IContentLinkProvider
	{
		/// <summary>
		/// Namespace of the binding and of every request and response element, and the prefix of
		/// each SOAPAction, so changing it changes every message sent.
		/// </summary>
		private const string Ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";

		/// <summary>
		/// Sets the endpoint that all calls go to; the url is stored as given, with no check here.
		/// </summary>
		public ProcessMapServiceClient(string url)
		{
			Url = url;
		}

		/// <summary>
		/// Wrapped style puts the arguments inside an element named after the method, each under
		/// its parameter name, so renaming a parameter changes the message.
		/// </summary>
		[SoapDocumentMethod(Ns + "GetTemplate", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ProcessMapItemTemplate GetTemplate(int templateId)
		{
			// Invoke serializes the argument array against this method's signature and returns an
			// array with the return value at index 0. A SOAP fault is raised as SoapException.
			return (ProcessMapItemTemplate)Invoke("GetTemplate", new object[] { templateId })[0];
		}

		[SoapDocumentMethod(Ns + "GetTemplates", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ProcessMapItemTemplate[] GetTemplates(int[] templateIdArray)
		{
			// The whole id array is a single argument, so it is the only element of the object
			// array.
			return (ProcessMapItemTemplate[])Invoke("GetTemplates", new object[] { templateIdArray })[0];
		}

		[SoapDocumentMethod(Ns + "GetInitObject", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public InitObject GetInitObject(string mapName)
		{
			return (InitObject)Invoke("GetInitObject", new object[] { mapName })[0];
		}

		[SoapDocumentMethod(Ns + "GetAllTemplates", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ProcessMapItemTemplateList GetAllTemplates()
		{
			// Parameterless methods pass an empty array, whose length must equal the method's
			// parameter count.
			return (ProcessMapItemTemplateList)Invoke("GetAllTemplates", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "LoadProcessMap", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string LoadProcessMap(string identifier)
		{
			return (string)Invoke("LoadProcessMap", new object[] { identifier })[0];
		}

		[SoapDocumentMethod(Ns + "SaveProcessMap", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string SaveProcessMap(string identifier, string xmlDefinition)
		{
			return (string)Invoke("SaveProcessMap", new object[] { identifier, xmlDefinition })[0];
		}

		[SoapDocumentMethod(Ns + "GetConfiguration", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public EditorConfiguration GetConfiguration()
		{
			return (EditorConfiguration)Invoke("GetConfiguration", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "SaveConfiguration", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void SaveConfiguration(EditorConfiguration configuration)
		{
			// The web method returns void, so the array from Invoke is not read.
			Invoke("SaveConfiguration", new object[] { configuration });
		}

		[SoapDocumentMethod(Ns + "GetAllFonts", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string[] GetAllFonts()
		{
			return (string[])Invoke("GetAllFonts", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "GetAllLanguages", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string[] GetAllLanguages()
		{
			return (string[])Invoke("GetAllLanguages", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "GetProcessMapName", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string GetProcessMapName(string identifier)
		{
			return (string)Invoke("GetProcessMapName", new object[] { identifier })[0];
		}

		[SoapDocumentMethod(Ns + "DiagnosticsTest", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string DiagnosticsTest()
		{
			return (string)Invoke("DiagnosticsTest", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "GetPageCollection", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ProcessMapPage[] GetPageCollection()
		{
			return (ProcessMapPage[])Invoke("GetPageCollection", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "Ping", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DateTime Ping()
		{
			// The cast unboxes the DateTime that Invoke returns as an object.
			return (DateTime)Invoke("Ping", new object[0])[0];
		}

		[SoapDocumentMethod(Ns + "GetContentLinks", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public List<ContentLink> GetContentLinks(ContentLink parent, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage, string uiLanguage)
		{
			// Invoke pairs array positions with parameters, so this order must follow the
			// signature; for example, index 1 is contentLinkType.
			return (List<ContentLink>)Invoke("GetContentLinks", new object[] { parent, contentLinkType, ownerContentLink, pageLanguage, uiLanguage })[0];
		}

		[SoapDocumentMethod(Ns + "SearchForContent", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ContentLinkReference SearchForContent(string searchString, ContentLinkType contentLinkType, ContentLink ownerContentLink, string pageLanguage)
		{
			// The same positional rule holds for four values: searchString, contentLinkType,
			// ownerContentLink and pageLanguage.
			return (ContentLinkReference)Invoke("SearchForContent", new object[] { searchString, contentLinkType, ownerContentLink, pageLanguage })[0];
		}
	}
}
