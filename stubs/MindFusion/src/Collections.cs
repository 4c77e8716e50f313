// Stand-in for the diagram library's item collections, selection, factory and clipboard copy.
// Written from the callers in the editor and the server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MindFusion.Diagramming.Commands;

namespace MindFusion.Diagramming
{
	/// <summary>A list of items. The diagram's own list adds and removes through the diagram (with undo records).</summary>
	public class DiagramItemCollection : MindFusion.Drawing.ListCollection<DiagramItem>
	{
		internal Action<DiagramItem> adder;
		internal Action<DiagramItem> remover;

		public void Add(DiagramItem item)
		{
			if (adder != null)
				adder(item);
			else
				list.Add(item);
		}

		public void Remove(DiagramItem item)
		{
			if (remover != null)
				remover(item);
			else
				list.Remove(item);
		}

		public void Clear()
		{
			foreach (DiagramItem item in list.ToList())
				Remove(item);
		}

		public bool Contains(DiagramItem item)
		{
			return list.Contains(item);
		}

		public DiagramItemCollection Clone()
		{
			var copy = new DiagramItemCollection();
			copy.list.AddRange(list);
			return copy;
		}
	}

	/// <summary>A list of nodes; the one a diagram hands out removes through the diagram.</summary>
	public class DiagramNodeCollection : MindFusion.Drawing.ListCollection<DiagramNode>
	{
		private readonly Diagram owner;

		public DiagramNodeCollection()
		{
		}

		internal DiagramNodeCollection(Diagram owner, IEnumerable<DiagramNode> nodes)
		{
			this.owner = owner;
			list.AddRange(nodes);
		}

		public void Add(DiagramNode node)
		{
			list.Add(node);
		}

		public void Remove(DiagramNode node)
		{
			list.Remove(node);
			if (owner != null)
				owner.Items.Remove(node);
		}

		public bool Contains(DiagramNode node)
		{
			return list.Contains(node);
		}
	}

	public class DiagramLinkCollection : MindFusion.Drawing.ListCollection<DiagramLink>
	{
		public void Add(DiagramLink link)
		{
			list.Add(link);
		}
	}

	public class GroupCollection : MindFusion.Drawing.ListCollection<Group>
	{
	}

	/// <summary>The selected items of a diagram; the active item is the one selected last.</summary>
	public class Selection
	{
		private readonly Diagram diagram;

		internal Selection(Diagram diagram)
		{
			this.diagram = diagram;
			Items = new DiagramItemCollection();
			// An item the program adds to the list is selected: the diagram and its views hear of it.
			Items.adder = item => { Items.list.Add(item); diagram.RaiseSelectionChanged(); };
		}

		public DiagramItemCollection Items { get; private set; }

		public RectangleF Bounds
		{
			get { return GetBounds(); }
		}

		/// <summary>The box around all selected items (empty when nothing is selected).</summary>
		public RectangleF GetBounds()
		{
			return Diagram.ItemsBounds(Items);
		}

		public void Clear()
		{
			List<DiagramItem> old = Items.list.ToList();
			Items.list.Clear();
			foreach (DiagramItem item in old)
				diagram.RaiseDeselected(item);
			if (old.Count > 0)
				diagram.SetActiveItem(null);
			diagram.RaiseSelectionChanged();
		}

		public void AddItem(DiagramItem item)
		{
			if (Items.Contains(item))
				return;
			Items.list.Add(item);
			diagram.SetActiveItem(item);
			diagram.RaiseSelected(item);
			diagram.RaiseSelectionChanged();
		}

		internal void RemoveItem(DiagramItem item)
		{
			if (!Items.list.Remove(item))
				return;
			diagram.RaiseDeselected(item);
			if (diagram.ActiveItem == item)
				diagram.SetActiveItem(Items.Count > 0 ? Items[Items.Count - 1] : null);
			diagram.RaiseSelectionChanged();
		}
	}

	/// <summary>Makes items on a diagram; each one made is added with one undo record.</summary>
	public class Factory
	{
		private readonly Diagram diagram;

		internal Factory(Diagram diagram)
		{
			this.diagram = diagram;
		}

		public ShapeNode CreateShapeNode(float x, float y, float width, float height)
		{
			return CreateShapeNode(new RectangleF(x, y, width, height), diagram.DefaultShape);
		}

		public ShapeNode CreateShapeNode(RectangleF bounds, Shape shape)
		{
			ShapeNode node = diagram.NewShapeNode(bounds, shape);
			diagram.Items.Add(node);
			return node;
		}

		public Group CreateGroup(DiagramItem mainItem)
		{
			var group = new Group(mainItem);
			diagram.AddGroup(group);
			diagram.Record(new ActionCmd("Create group", () => diagram.RemoveGroup(group), () => diagram.AddGroup(group)));
			return group;
		}
	}

	/// <summary>Copied items (and their groups) for pasting.</summary>
	public class SelectionCopy
	{
		public SelectionCopy(Diagram source, DiagramItemCollection items, GroupCollection groups)
		{
			Source = source;
			ItemList = items;
			Groups = groups;
		}

		public Diagram Source { get; private set; }

		internal DiagramItemCollection ItemList { get; private set; }

		internal GroupCollection Groups { get; private set; }

		public IEnumerable<DiagramItem> Items
		{
			get { return ItemList; }
		}
	}
}
