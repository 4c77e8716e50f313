using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Beldavia.Resources;

namespace ProcessMap.Server
{
	/// <summary>
	/// 	An instance of this class provides utility functions for reading
	/// 	resources.
	/// </summary>
	public static class ResourceUtil
	{
		private static Assembly _currentAssembly;
		private static Assembly CurrentAssembly
		{
			get
			{
				if (_currentAssembly == null)
				{
					_currentAssembly = typeof (ResourceUtil).Assembly;
				}
				return _currentAssembly;
			}
		}

		/// <summary>
		/// 	Gets all ProcessMap symbols embedded in the DLL. 
		/// </summary>
		/// <returns>The symbol contents keyed by file name</returns>
		public static Dictionary<string, string> GetSymbolResourceFiles()
		{
			var resultList = new Dictionary<string, string>();
			var assembly = CurrentAssembly;
			var names = assembly.GetManifestResourceNames();
			foreach (var resourceName in names)
			{
				if (String.IsNullOrEmpty(resourceName))
				{
					continue;
				}
				// The dots in the pattern are unescaped, so they match any character; only
				// resources whose name part starts with "00_" are taken.
				var match = Regex.Match(resourceName, @"^ProcessMap.Server.DefaultSymbols.(?<filename>00_.+)$");
				if (!match.Success)
				{
					continue;
				}
				string content = FallbackResourceManager.ReadResource(resourceName, CurrentAssembly);
				string filename = match.Groups["filename"].Value;
				
				// Dictionary.Add throws if two resources give the same file name.
				resultList.Add(filename, content);
			}

			return resultList;
		}

		/// <summary>
		/// 	Gets all document type images embedded in the DLL
		/// </summary>
		/// <returns>The image bytes keyed by file name</returns>
		public static Dictionary<string, byte[]> GetDocumentTypeImages()
		{
			var resultList = new Dictionary<string, byte[]>();
			var assembly = CurrentAssembly;
			string[] names = assembly.GetManifestResourceNames();
			foreach (var resourceName in names)
			{
				if (String.IsNullOrEmpty(resourceName))
				{
					continue;
				}
				// The text after the prefix becomes the key, so names such as "Word.png" match
				// what AddImage expects.
				var match = Regex.Match(resourceName, @"^ProcessMap.Server.DefaultSymbols.DocumentTypeImages.(?<filename>.+)$");
				if (!match.Success)
				{
					continue;
				}
				byte[] content = FallbackResourceManager.ReadBinaryResource(resourceName, CurrentAssembly);
				string filename = match.Groups["filename"].Value;
				

				resultList.Add(filename, content);
			}

			return resultList;
		}


		/// <summary>
		/// Reads the resource.
		/// </summary>
		/// <param name="name">Name of the resource</param>
		public static string ReadResource(string name)
		{
			return FallbackResourceManager.ReadResource(name, CurrentAssembly);
		}

		/// <summary>
		/// Reads a binary resource.
		/// </summary>
		/// <param name="name">Name of the binary resource</param>
		public static byte[] ReadBinaryResource(string name)
		{
			return FallbackResourceManager.ReadBinaryResource(name, CurrentAssembly);
		}
    }
}
