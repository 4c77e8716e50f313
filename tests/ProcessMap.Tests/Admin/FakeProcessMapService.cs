/*
 * Stands in for the process map web service over HTTP on a loopback port. A background thread
 * takes each request, picks the operation from the SOAPAction header, and writes a SOAP envelope.
 * The envelope's body either serializes one of the public fields under an <action>Result element
 * or, when the status is 500, carries a fault. Tests set Configuration, Templates, Fonts,
 * Languages and StoredName before the client calls, and read Saved, Identifier and Xml afterwards;
 * both the test and the serving thread use these fields. Dispose closes the listener, which makes
 * the blocked GetContext throw and ends the thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Tests.Admin
{
	/// <summary>
	/// A ProcessMapService.asmx on 127.0.0.1 that answers the admin and editor clients' SOAP calls
	/// from memory and keeps what SaveConfiguration and SaveProcessMap send.
	/// </summary>
	internal sealed class FakeProcessMapService : IDisposable
	{
		/// <summary>
		/// Namespace of every request and response element. The SOAPAction header is this prefix
		/// followed by the operation name, so Serve cuts off exactly its length.
		/// </summary>
		private const string Ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";
		private readonly HttpListener _listener = new HttpListener();

		public readonly string ServerUrl;
		public EditorConfiguration Configuration;
		public ProcessMapItemTemplateList Templates = new ProcessMapItemTemplateList();
		public string[] Fonts = new string[0];
		public string[] Languages = new string[0];
		/// <summary>
		/// Filled with the configuration a SaveConfiguration call sent; it stays null until one
		/// arrives.
		/// </summary>
		public EditorConfiguration Saved;
		/// <summary>The name SaveProcessMap answers with; null answers with the fault of a too large request.</summary>
		public string StoredName;
		/// <summary>
		/// Texts of the identifier and xmlDefinition parameters of the last SaveProcessMap call.
		/// </summary>
		public string Identifier, Xml;

		public FakeProcessMapService(EditorConfiguration configuration)
		{
			Configuration = configuration;
			// Port 0 lets the system pick a free port. The probe is stopped again so that
			// HttpListener can take the same port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			ServerUrl = "http://127.0.0.1:" + port + "/_layouts/ProcessMap";
			// HttpListener prefixes must end with a slash; any path under ServerUrl, such as the
			// asmx, reaches this listener.
			_listener.Prefixes.Add(ServerUrl + "/");
			_listener.Start();
			// As a background thread it does not keep the test process alive.
			new Thread(Serve) { IsBackground = true }.Start();
		}

		/// <summary>The url a site's admin launcher gives for this server.</summary>
		public string LaunchUrl
		{
			// The server url is escaped once as a query value, so unescaping the query gives it
			// back unchanged.
			get { return ServerUrl + "/client/ProcessMap.Admin.application?serverUrl=" + Uri.EscapeDataString(ServerUrl); }
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				// GetContext blocks until a request arrives; once Dispose has closed the listener
				// it throws, and returning ends the thread.
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				// The header comes quoted, as the namespace plus, say, GetAllFonts; trimming the
				// quotes and cutting the prefix leaves GetAllFonts.
				string action = context.Request.Headers["SOAPAction"].Trim('"').Substring(Ns.Length);
				XDocument request = XDocument.Load(context.Request.InputStream);
				object result = null;
				// An action not listed leaves result null, so the reply is an empty
				// <action>Response element.
				switch (action)
				{
					case "GetConfiguration": result = Configuration; break;
					case "GetAllTemplates": result = Templates; break;
					case "GetAllFonts": result = Fonts; break;
					case "GetAllLanguages": result = Languages; break;
					case "SaveConfiguration":
						XElement parameter = request.Descendants(XName.Get("configuration", Ns)).Single();
						// The parameter element is named configuration in the service namespace,
						// so the serializer is given that root name and namespace instead of the
						// type's defaults.
						Saved = (EditorConfiguration)new XmlSerializer(typeof(EditorConfiguration), null, new Type[0], new XmlRootAttribute("configuration"), Ns).Deserialize(parameter.CreateReader());
						break;
					case "SaveProcessMap":
						Identifier = (string)request.Descendants(XName.Get("identifier", Ns)).Single();
						Xml = (string)request.Descendants(XName.Get("xmlDefinition", Ns)).Single();
						result = StoredName;
						// Responses start at 200; setting 500 is what makes the writer below emit
						// the fault, with no result, since StoredName is then null.
						context.Response.StatusCode = StoredName != null ? 200 : 500;
						break;
				}
				context.Response.ContentType = "text/xml; charset=utf-8";
				using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream))
				{
					writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
					writer.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
					if (context.Response.StatusCode == 500)
					{
						writer.WriteStartElement("soap", "Fault", "http://schemas.xmlsoap.org/soap/envelope/");
						writer.WriteElementString("faultcode", "soap:Server");
						writer.WriteElementString("faultstring", "Maximum request length exceeded.");
					}
					else
						writer.WriteStartElement(action + "Response", Ns);
					if (result != null)
					{
						// The value is written under <action>Result in the service namespace, the
						// element the clients read the return value from.
						new XmlSerializer(result.GetType(), null, new Type[0], new XmlRootAttribute(action + "Result"), Ns).Serialize(writer, result);
					}
					// The three end calls close Response or Fault, then Body, then Envelope.
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
