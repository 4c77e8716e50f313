/*
 * Turns a process map's XML definition into a rendered image, an HTML image map with clickable
 * areas, and plain searchable text. CreateProcessMapImageData loads the XML into a MindFusion
 * Diagram and applies the configured property rules to shape nodes. It then fits the diagram,
 * overlays any license message, and encodes the image through GetImageBytes. Last, GenerateHtml
 * writes the image map and popup menus. That HTML holds placeholder tokens such as
 * ${OpenLink(...)} and the map name {BigMap}, which FixHtml later swaps for the caller's
 * JavaScript function names and map name. Link plugins are read once from configuration into a
 * shared dictionary used by every thread.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Beldavia.License;
using MindFusion.Diagramming;
using ProcessMap.Server.Common;
using log4net;
using Beldavia.Security;
using ProcessMap.Server.Configuration;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.V3;

namespace ProcessMap.Server
{
    /// <summary>
    /// Holds some functions for drawing processmaps.
    /// </summary>
    public static class Drawer
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(Drawer));
		/// <summary>
		/// Placeholder map name written into the generated HTML; FixHtml replaces every occurrence,
		/// including the "{BigMap}Id" id that HtmlValidationFix adds, with the helper's real map
		/// name.
		/// </summary>
		private const string DefaultImageMapName = "{BigMap}";
        /// <summary>
        /// These three names form the ${Name(...)} tokens in the HTML, and FixHtml matches them by
        /// literal regex patterns, so the two must change together.
        /// </summary>
        private const string OpenProcessMapName = "OpenProcessMap";
        private const string OpenLinkName = "OpenLink";
        private const string OpenLayerByIdName = "OpenLayerById";
        /// <summary>
        /// Volatile so the double-checked read in LinkPlugins sees the dictionary only after it has
        /// been fully built and assigned.
        /// </summary>
        private static volatile Dictionary<string, ILinkPlugin> _linkPlugins;
        private static readonly object LinkPluginsLock = new object();

        /// <summary>
        /// Returns the default image extension. Uses the ProcessMapImageContentType
        /// </summary>
        public static string ImageExtension
        {
            get
            {
                // Takes the subtype after "image/", for example "image/png" gives ".png"; because
                // \w stops at '+', "image/svg+xml" would give ".svg".
                Match contenttype = Regex.Match(ProcessMapConfigurationSection.Instance.ProcessMapImageContentType, "^image/(\\w+)");
                if (!contenttype.Success)
                {
                    throw new ConfigurationErrorsException("The configurated ProcessMapImageContentType " + ProcessMapConfigurationSection.Instance.ProcessMapImageContentType + " is not a valid image content type.");
                }
                return "." + contenttype.Groups[1].Value;
            }
        }

        /// <summary>
        /// Loads the LinkPlugins as configured in the configuration. They are stored in a dictionary by Name and can be accessed and invoked directly.
        /// </summary>
        public static Dictionary<string, ILinkPlugin> LinkPlugins
        {
            get
            {
                // The dictionary is filled in a local variable and published in one assignment, so
                // no thread ever sees it half built.
                if (_linkPlugins == null)
                {
                    lock (LinkPluginsLock)
                    {
                        if (_linkPlugins == null)
                        {
                            Dictionary<string, ILinkPlugin> plugins = new Dictionary<string, ILinkPlugin>();
                            foreach (TypeConfigurationElement linkPlugin in ProcessMapConfigurationSection.Instance.LinkPlugins)
                            {
                                try
                                {
                                    ILinkPlugin plugin = linkPlugin.CreateInstance<ILinkPlugin>();
                                    // A duplicate plugin Name makes Add throw; the catch below
                                    // logs and rethrows it, leaving _linkPlugins null so the next
                                    // access tries again.
                                    plugins.Add(plugin.Name, plugin);
                                }
                                catch (Exception e)
                                {
                                    Log.Error("Error creating LinkPlugin " + linkPlugin.TypeName, e);
                                    throw;
                                }
                            }
                            _linkPlugins = plugins;
                        }
                    }
                }
                return _linkPlugins;
            }
        }

        /// <summary>
        /// Builds the href token for one link, in one of three forms chosen by link.Type: process
        /// map links, plugin links delegated to an ILinkPlugin, and all other links as OpenLink.
        /// </summary>
        private static string CreateLinkUrl(ProcessItemLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }

            if (link.Type == DocumentTypes.ProcessMap)
            {
                // The URL is URL-encoded with the system default encoding and the target is
                // HTML-encoded, giving for example ${OpenProcessMap('a%2fb','_blank')} for Url
                // "a/b" and Target "_blank".
                return string.Format("${{{0}('{1}','{2}')}}", OpenProcessMapName, HttpUtility.UrlEncode(link.Url, Encoding.Default), HttpUtility.HtmlEncode(link.Target));
            }
            else if (link.Type == DocumentTypes.PluginLink)
            {
                // The prefix is matched case-insensitively and the name runs up to the next colon,
                // so "custom:Docs:42" selects the plugin named "Docs"; the dictionary lookup
                // itself uses the default case-sensitive key comparison.
                var match = Regex.Match(link.Argument, "^Custom:(?<pluginName>[^:]+)",
                    RegexOptions.IgnoreCase);

                if (match.Success)
                {
                    var pluginName = match.Groups["pluginName"].Value;

                    ILinkPlugin plugin;
                    LinkPlugins.TryGetValue(pluginName, out plugin);

                    if (plugin == null)
                    {
                        throw new ConfigurationErrorsException(string.Format(
                            "The link {0} uses the Custom ILinkPlugin named {1} that was not found in the configuration. Please add it to the configuration/se.beldavia/ProcessMap/linkPlugins section to allow correct links.",
                            link, pluginName));
                    }

                    return plugin.CreateLink(link);
                }

                throw new ConfigurationErrorsException(string.Format(
                    "Found a custom link but argument ({0}) was not correctly formatted. Should be on the format Custom:<pluginName>", link.Argument));

            }

            // Single quotes are percent-encoded because the URL sits inside a single-quoted
            // argument of the token and would otherwise end it early.
            string urlPath = HttpUtility.UrlPathEncode(link.Url).Replace("'", "%27");
            return string.Format("${{{0}('{1}','{2}')}}", OpenLinkName, urlPath, HttpUtility.HtmlEncode(link.Target));
        }

        /// <summary>
        /// When passed a diagram will create html needed for image map in the processmap with links.
        /// </summary>
        /// <param name="flowChart"></param>
        /// <returns></returns>
        private static string GenerateHtml(Diagram flowChart)
        {
            // CreateImageMap is called only after the loop below has set HyperLink on the items,
            // so the map it writes contains those tokens.
            HtmlBuilder exporter = new HtmlBuilder(flowChart);
            StringBuilder sb = new StringBuilder();
            // counter numbers only the clickable items, while itemIndex indexes all diagram items. Both
            // go into the OpenLayerById token, so they are different values.
            int counter = 0;
            for (int itemIndex = 0; itemIndex < flowChart.Items.Count; itemIndex++)
            {
                // The exact type must be ProcessItem, so tags of a derived type are skipped here
                // and in the other item loops.
                if ((flowChart.Items[itemIndex].Tag != null) && ((flowChart.Items[itemIndex].Tag).GetType() == typeof(ProcessItem)))
                {
                    ProcessItem processItem = (ProcessItem)flowChart.Items[itemIndex].Tag;
                    ProcessMapEditor.Data.Configuration.EditorConfiguration config = ServerDataFactory.Instance.GetConfiguration();
                    if (config.PropertyRules.Count > 0)
                    {
                        // Conditions are evaluated with no argument inside a Beldavia.Context
                        // scope for the current item, and only ShapeNode items receive the rule
                        // effects.
                        using (new Beldavia.Context<ProcessItem>(processItem))
                        {
                            foreach (ProcessMapEditor.Data.Property.PropertyRule rule in config.PropertyRules)
                            {
                                bool hit = rule.Condition.Evaluate();
                                if (hit)
                                {
                                    DiagramItem item = flowChart.Items[itemIndex];
                                    if (item is ShapeNode)
                                    {
                                        rule.ApplyEffects((ShapeNode)item);
                                    }
                                }
                            }
                        }
                    }
                    // An item becomes clickable only if it has links or the configuration makes
                    // every area clickable; other items get no hyperlink and do not advance
                    // counter.
                    if ((processItem.Links.Count > 0) || (config.MakeAllAreasClickable))
                    {
                        string hyperLink;
                        bool menuNeeded;
                        if (processItem.Links.Count <= 0)
                        {
                            menuNeeded = false; // hyperlink = "";  but if empty, there is no need for a menu
                            processItem.Links.Add(new ProcessMapEditor.Data.V3.ProcessItemLink()); // to keep the code below simple, I add this but it is not included in the menu itself
                            processItem.Links[0].Url = "";
                        }
                        else
                        {
                            // One link with MenuAlwaysShow off links straight to it, while two or
                            // more links, or MenuAlwaysShow on, produce a popup menu.
                            menuNeeded = processItem.Links.Count > 1 || ServerDataFactory.Instance.GetConfiguration().MenuAlwaysShow;
                        }

                        // For example, the third clickable item at diagram index 7 gets counter 2
                        // and the token ${OpenLayerById('Layer2',7)}, which points at the div with
                        // id Layer2 written below.
                        hyperLink = menuNeeded ? string.Format("${{{0}('Layer{1}',{2})}}", OpenLayerByIdName, counter, itemIndex) : CreateLinkUrl(processItem.Links[0]);
                        flowChart.Items[itemIndex].HyperLink = hyperLink;

                        MindFusion.Diagramming.Group subGroup = flowChart.Items[itemIndex].SubordinateGroup;
                        // Special support for containers - if a group is bound, all nodes belonging to the group must get the hyperlink too to work.
                        if (subGroup != null)
                        { 
                            // Every node attached to the subordinate group gets the same token as
                            // its container, so clicks on child nodes act like clicks on the
                            // container.
                            for (int node = 0; node < subGroup.AttachedNodes.Count; node++)
                            {
                                DiagramNode diagramNode = subGroup.AttachedNodes[node];
                                diagramNode.HyperLink = hyperLink;
                            }
                        }

                        if (menuNeeded)
                        {
                            // The single-quoted id 'Layer{n}' matches the 'Layer pattern that
                            // FixHtml prefixes with the unique layer id, so the div id and the
                            // token argument are rewritten the same way.
                            sb.AppendLine(string.Format("<div id='Layer{0}' class=\"pmLinkPopupHidden\">", counter));
                            sb.AppendLine(@"<div class=""pmLinkPopupHead""></div><ul>");

                            foreach (ProcessItemLink link in processItem.Links)
                            {
                                string style = string.Empty;
                                string imageUrl = ServerDataFactory.Instance.GetImageUrl(link.Type);
                                if (!string.IsNullOrEmpty(imageUrl))
                                {
                                	style = " style=\"background-image: url(" + imageUrl + ")\"";
                                }
								// Each menu entry gets its own link token as href, an optional
								// icon for its document type as background image, and HTML-encoded
								// link text.
								sb.AppendLine(string.Format("<li><p><a href=\"{0}\"{1}>{2}</a></p></li>", CreateLinkUrl(link), style, HttpUtility.HtmlEncode(link.Text)));
                            }
                            sb.AppendLine(@"</ul><div class=""pmLinkPopupFoot""></div></div>");
                        }
                        // The counter rises for every clickable item, including those without a
                        // menu, so layer numbers in the output can have gaps.
                        counter++;
                    }
                }
            }

            string fullString = exporter.CreateImageMap(DefaultImageMapName);

            fullString = HtmlValidationFix(fullString);

			// The popup divs are placed after the image map in the returned HTML.
			return fullString + sb;
        }

        private static string HtmlValidationFix(string html)
        {
            if (html != null)
            {
                // Plain Replace is applied to the whole HTML string, turning the exporter's
                // uppercase element and attribute names into lowercase.
                html = html.Replace("MAP", "map").Replace("NAME", "name").Replace("AREA", "area").Replace("SHAPE", "shape").Replace("POLY", "poly").Replace("COORDS", "coords").Replace("HREF", "href").Replace("TARGET", "target").Replace("TITLE", "title").Replace("ID", "id");
                // Gives each map element an id attribute of "{BigMap}Id", which FixHtml later
                // renames along with the map name.
                html = Regex.Replace(html, @"(<map\b)", "$1 id=\"{BigMap}Id\"");
                // Adds a slash before the closing bracket of area elements that are not followed
                // by a closing area tag, making them self-closing.
                html = Regex.Replace(html, @"(<area\b(?:|[^>]*?[^>]*[^/]))(>[^<]*)(?!</area\b)", "$1/$2");
                html = html.Replace("target=\"_self\"", "");
                var str = "";
                // Copies each title value into an alt attribute; for example title="Start" becomes
                // title="Start" alt="Start". put points just past the opening quote, and the text
                // up to the next quote is taken as the title.
                while (html.IndexOf("title=") > 0)
                {
                    var put = html.IndexOf("title=") + 7;
                    str += html.Substring(0, put);
                    html = html.Substring(put);
                    var title = html.Substring(0, html.IndexOf("\""));
                    str += title + "\" alt=\"";
                }
                str += html;
                html = str;
            }
            return html;
        }


        /// <summary>
        ///     Gets an array of bytes from an image.
        ///     Tries to keep image as best quality as possible
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <param name="contentType">The content type (representing an image codec) of the image passed.</param>
        /// <exception cref="ArgumentException">If ​the image or contentType is null.</exception>
        internal static byte[] GetImageBytes(Image image, string contentType)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            if (contentType == null)
            {
                throw new ArgumentNullException("contentType");
            }

            // The encoder is chosen by exact MIME type match, so the configured content type must
            // match an installed GDI+ encoder string.
            var imageCodecInfo = ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.MimeType == contentType);

            if (imageCodecInfo == null)
            {
                throw new ArgumentException("Cannot find codec for contentType " + contentType);
            }

            // The default EncoderParameters constructor makes room for one parameter, filled here
            // with quality 100.
            using (var encoderParameters = new EncoderParameters())
            {
                encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                var imageSize = image.Size;
                // Initial capacity is width times height times two bytes, for example 800×600
                // gives 960000; the stream grows if the encoded image is larger.
                using (var ms = new MemoryStream(imageSize.Width * image.Size.Height * 2))
                {
                    try
                    {
                        // Diagnostic logging is wrapped separately so a failure while logging
                        // never stops the save itself.
                        try
                        {
                            if (Log.IsDebugEnabled)
                            {
                                Log.Debug("Before saving image: " + CreateImageSaveLogInformation(image, contentType, imageCodecInfo, ms));
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error("Unable to log image save information", e);
                        }
                        image.Save(ms, imageCodecInfo, encoderParameters);

                        try
                        {
                            if (Log.IsDebugEnabled)
                            {
                                Log.Debug("After saving image: " + CreateImageSaveLogInformation(image, contentType, imageCodecInfo, ms));
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error("Unable to log image save information", e);
                        }
                    }
                    catch (Exception e)
                    {
                        //For some reason this can fail
                        //This is to gather some more information next time this error occurrs.
                        throw new ApplicationException("Unable to save image to stream. " + CreateImageSaveLogInformation(image, contentType, imageCodecInfo, ms), e);
                    }
                    // ToArray returns only the bytes written, not the unused capacity.
                    byte[] byteArray = ms.ToArray();
                    return byteArray;
                }
            }
        }

        /// <summary>
        /// Each section is built in its own try block, so information still readable is reported
        /// even when another part, such as a null codec, throws.
        /// </summary>
        private static string CreateImageSaveLogInformation(Image image, string contentType, ImageCodecInfo codec, MemoryStream ms)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("Image:Width=").Append(image.Width);
                sb.Append(",Height=").Append(image.Height);
                sb.Append(",PixelFormat=").Append(image.PixelFormat);
                sb.Append(",Type=" + image.GetType().FullName);
                sb.AppendLine();
            }
            catch (Exception e)
            {

                sb.AppendLine("Error parsing image info:" + e.Message);
            }
            if (!string.IsNullOrEmpty(contentType))
            {
                sb.AppendLine("ContentType:" + contentType);
            }
            try
            {
                sb.Append("Codec: Name=" + codec.CodecName);
                sb.Append(",MimeType=" + codec.MimeType);
                sb.Append(",Version=").Append(codec.Version);
                sb.AppendLine();
            }
            catch (Exception e)
            {
                sb.AppendLine("Error parsing codec info:" + e.Message);
            }
            try
            {
                sb.Append("MemoryStream: Position=").Append(ms.Position);
                sb.Append(",Length=").Append(ms.Length);
                sb.Append(",Capacity=").Append(ms.Capacity);
                sb.Append(",Write?=").Append(ms.CanWrite);
                sb.Append(",Seek?=").Append(ms.CanSeek);
                sb.Append(",Reed?=").Append(ms.CanRead);
                sb.AppendLine();
            }
            catch (Exception e)
            {
                sb.AppendLine("Error parsing memorystream info:" + e.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Used in the HTML inside the wrapper to get the correct names 
        /// </summary>
		public static string FixHtml(string html, HtmlMapHelper helper)
		{
			if (string.IsNullOrEmpty(html))
			{
				return html;
			}

			// The map name is escaped before use as a pattern because the braces in "{BigMap}" are
			// regex syntax.
			html = Regex.Replace(html, Regex.Escape(DefaultImageMapName), helper.MapName);

			// The lazy match stops at the first ")}", so ${OpenLink('x','_self')} with an
			// OpenLinkName of F becomes javascript:F('x','_self').
			html = Regex.Replace(html, @"\$\{OpenLink(\(.*?\))\}", "javascript:" + helper.OpenLinkName + "$1");
			html = Regex.Replace(html, @"\$\{OpenProcessMap(\(.*?\))\}", "javascript:" + helper.OpenProcessMapName + "$1");
			html = Regex.Replace(html, @"\$\{OpenLayerById(\(.*?\))\}", "javascript:" + helper.OpenLayerByIdName + "$1");
			// Prefixes every layer reference, both the div ids and the OpenLayerById arguments,
			// with the helper's unique id, so several maps on one page do not share layer ids.
			html = html.Replace("'Layer", "'" + helper.UniqueLayerId + "_Layer");
			return html;
		}

		/// <summary>
		/// Creates a <see cref="ProcessMapImageData"/>.
		/// </summary>
		/// <param name="xmlDefinition">The xml definition. That is the processmap in Xml format</param>
		/// <returns>The image data returned as a azy-image thingy</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="xmlDefinition"/> is null.</exception>
		public static ProcessMapImageData CreateProcessMapImageData(string xmlDefinition)
		{
			if (xmlDefinition == null)
			{
				throw new ArgumentNullException("xmlDefinition");
			}

			EditorConfiguration config = ServerDataFactory.Instance.GetConfiguration();

			ProcessMapImageData imageData = new ProcessMapImageData();

			// Loading the map happens inside a Context scope for the default data service, which
			// spans both diagram loading and drawing.
			using (new Beldavia.Context<IDataService>(ServerDataFactory.Instance.DataService))
			{
				using (Diagram chart = new Diagram())
				{
					chart.AutoResize = AutoResize.GrowOnly;
					ProcessMapEditor.Data.V3.ProcessMap map = new ProcessMapEditor.Data.V3.ProcessMap(chart);
					map.LoadMap(xmlDefinition);
					// Property rules are applied to shape nodes here, before drawing, so their
					// effects appear in the image; GenerateHtml evaluates the rules again later.
					for (int i = 0; i < chart.Items.Count; i++)
					{
						if ((chart.Items[i].Tag != null) && ((chart.Items[i].Tag).GetType() == typeof(ProcessItem)))
						{
							DiagramItem item = chart.Items[i];
							if (item.Tag != null)
							{
								var processItem = (ProcessItem)item.Tag;
								if (config != null && config.PropertyRules.Count > 0)
								{
									using (new Beldavia.Context<ProcessItem>(processItem))
									{
										foreach (ProcessMapEditor.Data.Property.PropertyRule rule in config.PropertyRules)
										{
											bool hit = rule.Condition.Evaluate();
											if (hit && item is ShapeNode)
											{
                                                rule.ApplyEffects((ShapeNode)item);
											}
										}
									}
								}
							}
						}
					}

					chart.ShowGrid = false;
					chart.ResizeToFitItems(0, true);

                    // The license overlay is added after resizing, so it covers the fitted diagram
                    // bounds.
                    ApplyLicenseMessage(chart);

					int failcounter = 0;
					// Up to five attempts are made. Each failure is logged as a warning, and the
					// fifth as an error, after which the method goes on without setting Data or
					// ContentType on the new object.
					while (failcounter < 5)
					{
                        try
                        {
                            using (var image = chart.CreateImage())
                            {
                                imageData.Data = GetImageBytes(image, ProcessMapConfigurationSection.Instance.ProcessMapImageContentType);
                                imageData.ContentType = ProcessMapConfigurationSection.Instance.ProcessMapImageContentType;
                            }

							break;
						}
						catch (Exception e)
						{
							if (++failcounter == 5)
							{
								Log.Error("Unable to create the processmap image", e);
							}
							else
							{
								Log.Warn(string.Format("Try {0} to create process map image failed.", failcounter), e);
							}
						}
					}

					// The HTML is generated even when all image attempts failed.
					imageData.Html = GenerateHtml(chart); 
					// The diagram tooltip becomes the alternative text for the image.
					imageData.AltText = chart.ToolTip;
				}
			}

			return imageData;
		}


		/// <summary>
		/// Get all the text in a processmap, including links
		/// </summary>
		public static string GetMapText(string xmlDefinition)
		{
			// Null or empty input returns an empty string without loading a diagram.
			if (string.IsNullOrEmpty(xmlDefinition))
			{
				return "";
			}

			StringBuilder result = new StringBuilder();

			using (new Beldavia.Context<IDataService>(ServerDataFactory.Instance.DataService))
			{
				using (Diagram chart = new Diagram())
				{
					chart.AutoResize = AutoResize.GrowOnly;
					ProcessMapEditor.Data.V3.ProcessMap map = new ProcessMapEditor.Data.V3.ProcessMap(chart);
					map.LoadMap(xmlDefinition);
					for (int i = 0; i < chart.Items.Count; i++)
					{
						if ((chart.Items[i].Tag != null) && ((chart.Items[i].Tag).GetType() == typeof(ProcessItem)))
						{
							DiagramItem item = chart.Items[i];
							if (item.Tag != null)
							{
								if (item is ShapeNode)
								{
									// Each item's text and each link's text and URL are followed
									// by a space, so a shape "Start" with a link "Doc" to "a.pdf"
									// adds "Start Doc a.pdf ".
									result.Append((item as ShapeNode).Text + " ");
								}
								else if (item is DiagramLink)
								{
									result.Append((item as DiagramLink).Text + " ");
								}
								var processItem = (ProcessItem)item.Tag;

								foreach (ProcessItemLink link in processItem.Links)
								{
									result.Append(link.Text + " " + link.Url + " ");
								}
							}
						}
					}
				}
			}

			return result.ToString();
		}

        /// <summary>
        /// Adds a red, transparent text node over the whole diagram when the license is a demo
        /// license or cannot be validated; a developer license returns early and leaves the diagram
        /// unchanged, even if the demo flag is also set.
        /// </summary>
        private static void ApplyLicenseMessage(Diagram chart)
        {
            string reportText = null;
            try
            {
                LicenseData licenseData = ServerDataFactory.Instance.DataService.GetLicenseData();
                if (licenseData.IsDemoLicense)
                {
                    reportText = "ProcessMap DEMO License";
                }
                if (licenseData.IsDeveloperLicense)
                {
                    return;
                }
            }
            catch (LicenseException e)
            {
                Log.Error("Error validating License; CurrentPrincipal: " + Impersonator.GetUserIdentityDiagnostics(), e);
                // The license exception's message is appended to the overlay text, so it appears
                // in the rendered image.
                reportText = "This process is created using an UNREGISTERED version of ProcessMap" + Environment.NewLine +
                             e.Message;
            }
            catch (Exception e)
            {
                Log.Error("Error validating License, Other exception. CurrentPrincipal: " + Impersonator.GetUserIdentityDiagnostics(), e);
                reportText = "Error validating ProcessMap license" + Environment.NewLine +
                             e.Message;
            }
            if (!string.IsNullOrEmpty(reportText))
            {
                // The node takes the diagram's current bounds, so it spans the whole fitted map.
                ShapeNode licenseTextShapeNode = chart.Factory.CreateShapeNode(chart.Bounds.X, chart.Bounds.Y, chart.Bounds.Width, chart.Bounds.Height);
                licenseTextShapeNode.Text = reportText;
                licenseTextShapeNode.RotateText = true;
                licenseTextShapeNode.TextColor = Color.Red;
                licenseTextShapeNode.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);
                licenseTextShapeNode.Transparent = true;
                chart.Items.Add(licenseTextShapeNode);
                // Clears the selection after the node is added, so no item is left selected before
                // the image is created.
                chart.Selection.Clear();
            }
        }
    }
}
