using System.Xml.Serialization;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// What a symbol of a map carries besides its drawing: its template and its links. It is the
	/// Tag of the symbol's node and is stored inside the node's &lt;Tag&gt; element.
	/// </summary>
	public class ProcessItem
	{
		private int templateId = -1;

		public ProcessItem()
		{
			Links = new ProcessItemLinkList();
		}

		/// <summary>The id of the symbol's template; the template's own id once the template is set.</summary>
		public int TemplateId
		{
			get { return ProcessMapTemplate != null ? ProcessMapTemplate.Id : templateId; }
			set { templateId = value; }
		}

		public ProcessItemLinkList Links { get; set; }

		/// <summary>The symbol's template, found from TemplateId when a map is loaded.</summary>
		[XmlIgnore]
		public ProcessMapItemTemplate ProcessMapTemplate { get; set; }
	}

	/// <summary>
	/// The tags of the invisible nodes that make up a group: the group's main node (GroupTag)
	/// and the nodes that anchor links to the group (GroupLinkTag). Two tags are equal when they
	/// are of the same kind.
	/// </summary>
	public class ProcessItemTag : ProcessItem
	{
		public static readonly ProcessItemTag GroupTag = new ProcessItemTag { Kind = "Group" };

		public static readonly ProcessItemTag GroupLinkTag = new ProcessItemTag { Kind = "GroupLink" };

		[XmlAttribute]
		public string Kind { get; set; }

		/// <summary>The shared tag of this kind.</summary>
		internal ProcessItemTag Shared
		{
			get { return Equals(GroupLinkTag) ? GroupLinkTag : GroupTag; }
		}

		public override bool Equals(object obj)
		{
			var other = obj as ProcessItemTag;
			return other != null && other.Kind == Kind;
		}

		public override int GetHashCode()
		{
			return Kind == null ? 0 : Kind.GetHashCode();
		}
	}
}
