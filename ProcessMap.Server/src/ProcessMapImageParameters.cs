using System.Collections.Generic;
using System.Globalization;
using System.Web;
using Beldavia;
using ProcessMapEditor.Data;

namespace ProcessMap.Server
{
	/// <summary>
	/// The query parameters of a ProcessMapImage.axd request: the size to scale the map image to, or the
	/// document type whose icon is asked for.
	/// </summary>
	public class ProcessMapImageParameters
	{
		private const string WidthKey = "width";
		private const string HeightKey = "height";
		private const string KeepProportionsKey = "keepProportions";
		private const string DocumentTypeKey = "documentType";

		/// <summary>
		/// Parses a query string (without the leading "?"). Keys are case-insensitive; unknown keys and
		/// values that do not parse are ignored.
		/// </summary>
		/// <param name="query">The query string, may be null or empty.</param>
		public ProcessMapImageParameters(string query)
		{
			var values = HttpUtility.ParseQueryString(query ?? string.Empty);
			int number;
			bool flag;
			if (int.TryParse(values[WidthKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				Width = number;
			}
			if (int.TryParse(values[HeightKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				Height = number;
			}
			if (bool.TryParse(values[KeepProportionsKey], out flag))
			{
				KeepProportions = flag;
			}
			DocumentType = (DocumentTypes?) EnumUtil.ParseValidEnum(typeof (DocumentTypes), values[DocumentTypeKey]);
		}

		/// <summary>
		/// Creates the parameters that scale a map image.
		/// </summary>
		public ProcessMapImageParameters(int width, int height, bool keepProportions)
		{
			Width = width;
			Height = height;
			KeepProportions = keepProportions;
		}

		/// <summary>
		/// Gets the width to scale the image to.
		/// </summary>
		public int? Width { get; private set; }

		/// <summary>
		/// Gets the height to scale the image to.
		/// </summary>
		public int? Height { get; private set; }

		/// <summary>
		/// Gets whether scaling keeps the proportions of the image.
		/// </summary>
		public bool? KeepProportions { get; private set; }

		/// <summary>
		/// Gets or sets the document type whose icon is asked for.
		/// </summary>
		public DocumentTypes? DocumentType { get; set; }

		/// <summary>
		/// Returns the parameters that are set as a query string, without the leading "?".
		/// </summary>
		public string ToQueryParameters()
		{
			var parts = new List<string>();
			if (Width.HasValue)
			{
				parts.Add(WidthKey + "=" + Width.Value.ToString(CultureInfo.InvariantCulture));
			}
			if (Height.HasValue)
			{
				parts.Add(HeightKey + "=" + Height.Value.ToString(CultureInfo.InvariantCulture));
			}
			if (KeepProportions.HasValue)
			{
				parts.Add(KeepProportionsKey + "=" + (KeepProportions.Value ? "true" : "false"));
			}
			if (DocumentType.HasValue)
			{
				parts.Add(DocumentTypeKey + "=" + DocumentType.Value);
			}
			return string.Join("&", parts);
		}
	}
}
