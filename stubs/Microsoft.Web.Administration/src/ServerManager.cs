// Stand-in for Microsoft.Web.Administration (IIS 7+ site list). There is no IIS here: the sites are read from an
// XML file named by the appSetting "Microsoft.Web.Administration.SitesFile" (default "sites.xml" beside the program),
// shaped like IIS's own list: <sites><site name=".."><application path=".."><virtualDirectory path=".." physicalPath=".."/>
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Microsoft.Web.Administration
{
	/// <summary>Stand-in: the web server's configuration, holding its sites.</summary>
	public class ServerManager
	{
		public const string SitesFileSetting = "Microsoft.Web.Administration.SitesFile";

		private readonly List<Site> _sites = new List<Site>();

		/// <summary>Reads every site element of the sites file; a missing file gives no sites.</summary>
		public ServerManager()
		{
			string path = ConfigurationManager.AppSettings[SitesFileSetting] ?? "sites.xml";
			path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
			if (!File.Exists(path))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement site in doc.SelectNodes("//site"))
			{
				Site s = new Site(site.GetAttribute("name"));
				foreach (XmlElement app in site.SelectNodes("application"))
				{
					Application a = new Application(app.GetAttribute("path"));
					foreach (XmlElement dir in app.SelectNodes("virtualDirectory"))
					{
						// A relative physical path is taken from the folder of the sites file.
						string physicalPath = Path.Combine(Path.GetDirectoryName(path), dir.GetAttribute("physicalPath"));
						a.VirtualDirectories.Add(new VirtualDirectory(dir.GetAttribute("path"), physicalPath));
					}
					s.Applications.Add(a);
				}
				_sites.Add(s);
			}
		}

		public List<Site> Sites
		{
			get { return _sites; }
		}
	}

	/// <summary>Stand-in: one web site with its applications.</summary>
	public class Site
	{
		private readonly List<Application> _applications = new List<Application>();

		public Site(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public List<Application> Applications
		{
			get { return _applications; }
		}
	}

	/// <summary>Stand-in: an application of a site, with its virtual directories.</summary>
	public class Application
	{
		private readonly List<VirtualDirectory> _virtualDirectories = new List<VirtualDirectory>();

		public Application(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }

		public List<VirtualDirectory> VirtualDirectories
		{
			get { return _virtualDirectories; }
		}
	}

	/// <summary>Stand-in: a virtual directory mapped to a folder on disk.</summary>
	public class VirtualDirectory
	{
		public VirtualDirectory(string path, string physicalPath)
		{
			Path = path;
			PhysicalPath = physicalPath;
		}

		public string Path { get; private set; }

		public string PhysicalPath { get; private set; }
	}
}
