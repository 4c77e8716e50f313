using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using ProcessMapEditor.Data;

namespace ProcessMap.Client
{
	/// <summary>
	/// The launch context of a client application. The server's launcher pages start a client with a
	/// launch url (…/ProcessMap3.application?itemName=…&amp;serverUrl=…); the url, or just its query,
	/// is the command line argument.
	/// </summary>
	public static class ClientApplication
	{
		/// <summary>The identifier of the map to edit (the itemName parameter).</summary>
		public static string Filename { get; private set; }

		/// <summary>The ProcessMap base url of the server (serverUrl); the web service lies under it.</summary>
		public static string ServerUrl { get; private set; }

		/// <summary>The width the map has on its page (verticalline), as given.</summary>
		public static string VerticalLine { get; private set; }

		/// <summary>The height the map has on its page (horizontalline), as given.</summary>
		public static string HorizontalLine { get; private set; }

		/// <summary>The id of the page that owns the map (epiPageId), 0 when not given.</summary>
		public static int PageId { get; private set; }

		/// <summary>The user's language (lang); the UI culture's name when not given.</summary>
		public static string Language { get; private set; }

		public static string ApplicationVersion
		{
			get
			{
				Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(ClientApplication).Assembly;
				return assembly.GetName().Version.ToString();
			}
		}

		/// <summary>The url of the server's web service, or null without a server url.</summary>
		public static string ServiceUrl
		{
			get { return string.IsNullOrEmpty(ServerUrl) ? null : ServerUrl.TrimEnd('/') + "/ProcessMapService.asmx"; }
		}

		/// <summary>Reads the launch url from the command line.</summary>
		public static void Initialize()
		{
			Initialize(Environment.GetCommandLineArgs().Skip(1).ToArray());
		}

		/// <summary>
		/// Reads the launch parameters from the first argument that is a url with a query, or a
		/// query alone (name=value&amp;…).
		/// </summary>
		public static void Initialize(string[] args)
		{
			string launch = args.FirstOrDefault(a => a.Contains("?")) ?? args.FirstOrDefault(a => a.Contains("="));
			string query = launch == null ? "" : launch.Substring(launch.IndexOf('?') + 1);
			NameValueCollection parameters = HttpUtility.ParseQueryString(query);
			Filename = parameters["itemName"];
			ServerUrl = parameters["serverUrl"];
			VerticalLine = parameters["verticalline"];
			HorizontalLine = parameters["horizontalline"];
			int pageId;
			PageId = int.TryParse(parameters["epiPageId"], NumberStyles.Integer, CultureInfo.InvariantCulture, out pageId) ? pageId : 0;
			Language = string.IsNullOrEmpty(parameters["lang"]) ? CultureInfo.CurrentUICulture.Name : parameters["lang"];
		}

		/// <summary>
		/// Makes sure the server accepts the client: the logged-on user's credentials are tried
		/// first; when the server refuses them the user is asked for a user name and password
		/// until the server accepts or the user cancels. The credentials go to the data factory.
		/// Returns false when the user cancels.
		/// </summary>
		public static bool SetupAuthentication()
		{
			ICredentials credentials = CredentialCache.DefaultCredentials;
			if (ServiceUrl == null)
			{
				DataFactory.Instance.Credentials = credentials;
				return true;
			}
			while (true)
			{
				try
				{
					new ProcessMapServiceClient(ServiceUrl) { Credentials = credentials }.Ping();
					DataFactory.Instance.Credentials = credentials;
					return true;
				}
				catch (WebException ex)
				{
					var response = ex.Response as HttpWebResponse;
					if (response == null || response.StatusCode != HttpStatusCode.Unauthorized)
					{
						// Not a refused login (e.g. the server is down): the calls that follow report it.
						DataFactory.Instance.Credentials = credentials;
						return true;
					}
				}
				catch (SoapException)
				{
					DataFactory.Instance.Credentials = credentials;
					return true;
				}
				credentials = LoginForm.Ask(ServerUrl);
				if (credentials == null)
					return false;
			}
		}

		/// <summary>Asks for a user name and password.</summary>
		private sealed class LoginForm : Form
		{
			private readonly TextBox _user = new TextBox { Left = 100, Top = 40, Width = 200 };
			private readonly TextBox _password = new TextBox { Left = 100, Top = 70, Width = 200, UseSystemPasswordChar = true };

			private LoginForm(string server)
			{
				Text = "ProcessMap";
				FormBorderStyle = FormBorderStyle.FixedDialog;
				StartPosition = FormStartPosition.CenterScreen;
				ClientSize = new System.Drawing.Size(320, 140);
				var ok = new Button { Text = "OK", Left = 144, Top = 105, DialogResult = DialogResult.OK };
				var cancel = new Button { Text = "Cancel", Left = 225, Top = 105, DialogResult = DialogResult.Cancel };
				Controls.AddRange(new Control[]
				{
					new Label { Text = server, Left = 10, Top = 12, Width = 300 },
					new Label { Text = "User name", Left = 10, Top = 43, Width = 85 }, _user,
					new Label { Text = "Password", Left = 10, Top = 73, Width = 85 }, _password, ok, cancel
				});
				AcceptButton = ok;
				CancelButton = cancel;
			}

			public static ICredentials Ask(string server)
			{
				using (var form = new LoginForm(server))
				{
					return form.ShowDialog() == DialogResult.OK ? new NetworkCredential(form._user.Text, form._password.Text) : null;
				}
			}
		}
	}
}
