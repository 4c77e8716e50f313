using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ProcessMap.Server.Configuration;

namespace ProcessMap.Server
{
	/// <summary>
	/// Builds the urls that launch the client applications (editor and admin client) with their
	/// start parameters.
	/// </summary>
	public static class ClientUtil
	{
		/// <summary>
		/// Gets the launch url of the admin client with the default parameters.
		/// </summary>
		public static string GetClientApplicationUrl()
		{
			return GetClientApplicationUrl(null, ClientApplication.Admin, null, new Dictionary<string, string>());
		}

		/// <summary>
		/// Gets the launch url of a client application: its manifest location followed by the query of
		/// the parameters (each value url-encoded), "serverUrl" (the ProcessMap base path when not given)
		/// and "lang" (when given).
		/// </summary>
		/// <param name="baseUri">The url relative locations are resolved against; null for the current application.</param>
		/// <param name="application">The client application to launch.</param>
		/// <param name="language">The user's language, or null.</param>
		/// <param name="parameters">The start parameters of the client.</param>
		public static string GetClientApplicationUrl(Uri baseUri, ClientApplication application, string language, IDictionary<string, string> parameters)
		{
			string location = application == ClientApplication.Admin
			                  	? ProcessMapConfigurationSection.ProcessMapAdminClientLocation
			                  	: ProcessMapConfigurationSection.ProcessMapEditorLocation;
			var query = new Dictionary<string, string>(parameters ?? new Dictionary<string, string>());
			if (!query.ContainsKey("serverUrl"))
			{
				query.Add("serverUrl", Resolve(baseUri, ServerDataFactory.Instance.ProcessMapBasePath));
			}
			if (!string.IsNullOrEmpty(language))
			{
				query["lang"] = language;
			}
			return Resolve(baseUri, location) + "?" + string.Join("&", query.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value ?? string.Empty)));
		}

		/// <summary>
		/// Resolves a relative path against <paramref name="baseUri"/>, or without one against the root
		/// of the current web application; absolute urls are returned as they are.
		/// </summary>
		private static string Resolve(Uri baseUri, string path)
		{
			if (Uri.IsWellFormedUriString(path, UriKind.Absolute))
			{
				return path;
			}
			if (baseUri == null)
			{
				HttpContext context = HttpContext.Current;
				if (context == null)
				{
					return path;
				}
				baseUri = new Uri(context.Request.Url, HttpRuntime.AppDomainAppVirtualPath ?? "/");
			}
			string root = baseUri.AbsoluteUri.EndsWith("/") ? baseUri.AbsoluteUri : baseUri.AbsoluteUri + "/";
			return new Uri(new Uri(root), path.TrimStart('/')).AbsoluteUri;
		}
	}
}
