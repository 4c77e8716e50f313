using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// One hyperlink of a symbol.
	/// </summary>
	public class ProcessItemLink
	{
		public ProcessItemLink()
		{
			Attributes = "";
			PropertySet = new PropertySet();
		}

		public string Url { get; set; }

		public string Text { get; set; }

		/// <summary>The HTML target of the link, e.g. _self or _blank.</summary>
		public string Target { get; set; }

		public DocumentTypes Type { get; set; }

		/// <summary>Extra data of the link; for a plugin link "Custom:&lt;pluginName&gt;...".</summary>
		public string Argument { get; set; }

		public string AltText { get; set; }

		/// <summary>Extra attributes handed to the viewer's script as they are.</summary>
		public string Attributes { get; set; }

		/// <summary>The link properties (see EditorConfiguration.LinkProperties) the link is flagged with.</summary>
		public PropertySet PropertySet { get; set; }

		public ProcessItemLink Clone()
		{
			var copy = (ProcessItemLink)MemberwiseClone();
			copy.PropertySet = new PropertySet { Properties = new List<string>(PropertySet.Properties) };
			return copy;
		}

		public override string ToString()
		{
			return string.Format("'{0}' ({1}, {2})", Text, Url, Type);
		}
	}

	/// <summary>
	/// The links of a symbol.
	/// </summary>
	public class ProcessItemLinkList : List<ProcessItemLink>
	{
		/// <summary>A deep copy: the links are copied too.</summary>
		public ProcessItemLinkList Clone()
		{
			var copy = new ProcessItemLinkList();
			copy.AddRange(this.Select(link => link.Clone()));
			return copy;
		}
	}

	/// <summary>
	/// The set of property names a link is flagged with; <c>set[name]</c> tells whether a name is in it.
	/// </summary>
	public class PropertySet
	{
		public PropertySet()
		{
			Properties = new List<string>();
		}

		[XmlElement("Property")]
		public List<string> Properties { get; set; }

		public bool this[string propertyName]
		{
			get { return Properties.Contains(propertyName); }
			set
			{
				if (!value)
					Properties.Remove(propertyName);
				else if (!Properties.Contains(propertyName))
					Properties.Add(propertyName);
			}
		}
	}
}
