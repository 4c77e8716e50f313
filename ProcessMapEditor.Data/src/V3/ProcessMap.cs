using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Beldavia;
using MindFusion.Diagramming;

namespace ProcessMapEditor.Data.V3
{
	/// <summary>
	/// Binds a diagram to the map format: <see cref="SaveMap"/> writes the diagram's XML with each
	/// node's ProcessItem (or group tag) inside its &lt;Tag&gt; element, <see cref="LoadMap"/> reads it
	/// back and finds each symbol's template. Templates and pages come from the data service that is
	/// current (Context&lt;IDataService&gt;) when the map is made, or from the one set in DataService.
	/// </summary>
	public class ProcessMap
	{
		private static readonly XmlSerializer ItemSerializer = new XmlSerializer(typeof(ProcessItem));
		private static readonly XmlSerializer TagSerializer = new XmlSerializer(typeof(ProcessItemTag));

		private readonly Diagram _diagram;
		private ProcessMapItemTemplateList _symbolTemplates;
		private ProcessMapItemTemplateList _allTemplates;

		public ProcessMap(Diagram diagram)
		{
			_diagram = diagram;
			DataService = Context<IDataService>.Current;
			_diagram.SerializeTag += Diagram_SerializeTag;
			_diagram.DeserializeTag += Diagram_DeserializeTag;
		}

		/// <summary>The service templates and pages are fetched from; may be null.</summary>
		public IDataService DataService { get; set; }

		/// <summary>
		/// The templates offered for new symbols: the configured selection of the data service
		/// unless set.
		/// </summary>
		public ProcessMapItemTemplateList SymbolTemplates
		{
			get
			{
				if (_symbolTemplates == null && DataService != null)
				{
					_symbolTemplates = new ProcessMapItemTemplateList(DataService.GetTemplates(DataService.GetConfiguration().SelectedTemplates).Where(t => t != null));
				}
				return _symbolTemplates;
			}
			set { _symbolTemplates = value; }
		}

		/// <summary>The pages that hold maps, from the data service.</summary>
		public IEnumerable<ProcessMapPage> PageCollection
		{
			get { return DataService == null ? new ProcessMapPage[0] : DataService.GetPageCollection() ?? new ProcessMapPage[0]; }
		}

		/// <summary>
		/// Replaces the diagram's content with the map. Returns false, leaving the diagram as it is,
		/// when there is no XML.
		/// </summary>
		public bool LoadMap(string xmlDefinition)
		{
			if (string.IsNullOrEmpty(xmlDefinition))
				return false;
			_diagram.LoadFromString(xmlDefinition);
			foreach (DiagramItem item in _diagram.Items)
			{
				var processItem = item.Tag as ProcessItem;
				if (processItem != null && !(processItem is ProcessItemTag) && processItem.TemplateId != -1)
				{
					processItem.ProcessMapTemplate = FindTemplate(processItem.TemplateId);
				}
			}
			return true;
		}

		/// <summary>The diagram as map XML.</summary>
		public string SaveMap()
		{
			return _diagram.SaveToString();
		}

		private ProcessMapItemTemplate FindTemplate(int id)
		{
			ProcessMapItemTemplate template = _symbolTemplates != null ? _symbolTemplates.GetItemById(id) : null;
			if (template == null && DataService != null)
			{
				if (_allTemplates == null)
					_allTemplates = DataService.GetAllTemplates() ?? new ProcessMapItemTemplateList();
				template = _allTemplates.GetItemById(id);
			}
			return template;
		}

		private static void Diagram_SerializeTag(object sender, SerializeTagEventArgs e)
		{
			if (!(e.Tag is ProcessItem))
				return;
			var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
			var namespaces = new XmlSerializerNamespaces();
			namespaces.Add("", "");
			var text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				(e.Tag is ProcessItemTag ? TagSerializer : ItemSerializer).Serialize(writer, e.Tag, namespaces);
			}
			e.Element.InnerXml = text.ToString();
			e.Handled = true;
		}

		private static void Diagram_DeserializeTag(object sender, SerializeTagEventArgs e)
		{
			XmlElement content = e.Element.ChildNodes.OfType<XmlElement>().FirstOrDefault();
			if (content == null)
				return;
			if (content.Name == "ProcessItem")
			{
				e.Tag = ItemSerializer.Deserialize(new XmlNodeReader(content));
				e.Handled = true;
			}
			else if (content.Name == "ProcessItemTag")
			{
				e.Tag = ((ProcessItemTag)TagSerializer.Deserialize(new XmlNodeReader(content))).Shared;
				e.Handled = true;
			}
		}
	}
}
