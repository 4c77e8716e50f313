// Stand-in for the diagram library's Diagram: the item model, events, undo recording, grid, bounds and copy/paste.
// Written from the callers in the editor and the server. Document units are millimetres.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MindFusion.Diagramming.Commands;
using MindFusion.Drawing;
using Brush = MindFusion.Drawing.Brush;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace MindFusion.Diagramming
{
	public partial class Diagram : IDisposable
	{
		private readonly DiagramItemCollection items = new DiagramItemCollection();
		private readonly GroupCollection groups = new GroupCollection();
		private DiagramItem activeItem;
		internal int suppressUndo;

		public Diagram()
		{
			items.adder = AddItem;
			items.remover = RemoveItem;
			Selection = new Selection(this);
			Factory = new Factory(this);
			UndoManager = new UndoManager(this);
			Dummy = new DummyNode();
			Dummy.diagram = this;
			BackBrush = new SolidBrush(Color.White);
			BackgroundImageAlign = ImageAlign.Center;
			Bounds = new RectangleF(0, 0, 210, 297);
			Font = new Font("Microsoft Sans Serif", 10f);
			TextColor = Color.Black;
			LinkStyle = LinkStyle.Polyline;
			LinkHeadShape = ArrowHeads.Arrow;
			LinkBaseShape = ArrowHeads.None;
			DefaultShape = Shape.Rectangle;
			GridSizeX = 4;
			GridSizeY = 4;
			GridColor = Color.FromArgb(200, 200, 200);
		}

		public DiagramItemCollection Items
		{
			get { return items; }
		}

		/// <summary>A snapshot of the nodes; Remove on it removes from the diagram.</summary>
		public DiagramNodeCollection Nodes
		{
			get { return new DiagramNodeCollection(this, items.OfType<DiagramNode>()); }
		}

		public DiagramLinkCollection Links
		{
			get
			{
				// Builds a new collection from the items on each read and gives it no link back to
				// the diagram, so adding a link to it does not put the link in the diagram, unlike
				// the library, where diagram.Links.Add adds the link.
				var links = new DiagramLinkCollection();
				foreach (DiagramLink link in items.OfType<DiagramLink>())
					links.Add(link);
				return links;
			}
		}

		public GroupCollection Groups
		{
			get { return groups; }
		}

		public Selection Selection { get; private set; }

		public Factory Factory { get; private set; }

		public UndoManager UndoManager { get; private set; }

		/// <summary>The node that free link ends belong to.</summary>
		public DummyNode Dummy { get; private set; }

		public DiagramItem ActiveItem
		{
			get { return activeItem; }
		}

		public Brush BackBrush { get; set; }

		public Image BackgroundImage { get; set; }

		public ImageAlign BackgroundImageAlign { get; set; }

		public string BackgroundImageUrl { get; set; }

		public LinkCrossings LinkCrossings { get; set; }

		public LinkStyle LinkStyle { get; set; }

		public Shape LinkHeadShape { get; set; }

		public Shape LinkBaseShape { get; set; }

		public Shape DefaultShape { get; set; }

		public float GridSizeX { get; set; }

		public float GridSizeY { get; set; }

		internal Color GridColor { get; set; }

		public GridStyle GridStyle { get; set; }

		public bool AlignToGrid { get; set; }

		public bool ShowGrid { get; set; }

		public RectangleF Bounds { get; set; }

		public Font Font { get; set; }

		public Color TextColor { get; set; }

		public HitTestPriority HitTestPriority { get; set; }

		public bool SelectionOnTop { get; set; }

		public AutoResize AutoResize { get; set; }

		/// <summary>The diagram's own tool tip (saved with it).</summary>
		public string ToolTip { get; set; }

		public event EventHandler<LinkEventArgs> LinkCreated;
		public event EventHandler<NodeEventArgs> NodeCreated;
		public event EventHandler<NodeValidationEventArgs> NodeDeleting;
		public event EventHandler<NodeValidationEventArgs> NodeModifying;
		public event EventHandler SelectionChanged;
		public event EventHandler<ValidationEventArgs> SelectionMoving;
		public event EventHandler SelectionMoved;
		public event EventHandler<AnchorPointEventArgs> DestinationAnchorChanged;
		public event EventHandler<DrawItemEventArgs> DrawAdjustmentHandles;
		public event EventHandler<DiagramEventArgs> DrawBackground;
		public event EventHandler<NodeEventArgs> NodeSelected;
		public event EventHandler<NodeEventArgs> NodeDeselected;
		public event EventHandler<NodeEventArgs> NodeDeactivated;
		public event EventHandler<LinkEventArgs> LinkSelected;

		/// <summary>Saving: raised for every item (and the diagram) whose Tag is not null; fill e.Element and set Handled.</summary>
		public event EventHandler<SerializeTagEventArgs> SerializeTag;

		/// <summary>Loading: raised for every &lt;Tag&gt; element; set e.Tag.</summary>
		public event EventHandler<SerializeTagEventArgs> DeserializeTag;

		public void Dispose()
		{
		}

		/// <summary>Runs a command and records it for undo.</summary>
		public void ExecuteCommand(Command command)
		{
			command.diagram = this;
			command.RunExecute(true);
			Record(command);
		}

		internal void Record(Command command)
		{
			command.diagram = this;
			if (suppressUndo == 0)
				UndoManager.History.Add(command);
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>Raised when a change is recorded or the selection changes, so the views showing the diagram repaint.</summary>
		internal event EventHandler Changed;

		public PointF AlignPointToGrid(PointF point)
		{
			if (!AlignToGrid || GridSizeX <= 0 || GridSizeY <= 0)
				return point;
			return new PointF((float)Math.Round(point.X / GridSizeX) * GridSizeX, (float)Math.Round(point.Y / GridSizeY) * GridSizeY);
		}

		/// <summary>Makes the bounds the box around all items plus the margin.</summary>
		public void ResizeToFitItems(float margin, bool allowShrink)
		{
			RectangleF r = ItemsBounds(items);
			if (r.IsEmpty)
				return;
			r.Inflate(margin, margin);
			Bounds = allowShrink ? r : RectangleF.Union(Bounds, r);
		}

		/// <summary>The box around the items, rotated nodes as drawn (empty for no items).</summary>
		internal static RectangleF ItemsBounds(IEnumerable<DiagramItem> items)
		{
			RectangleF r = RectangleF.Empty;
			bool first = true;
			foreach (DiagramItem item in items)
			{
				RectangleF b = item is ShapeNode ? ((ShapeNode)item).GetRotatedBounds() : item.GetBounds();
				r = first ? b : RectangleF.Union(r, b);
				first = false;
			}
			return r;
		}

		/// <summary>Grows the bounds over a changed item when AutoResize allows it.</summary>
		internal void Grow(RectangleF r)
		{
			if (AutoResize == AutoResize.GrowOnly && !Bounds.Contains(r))
				Bounds = RectangleF.Union(Bounds, r);
		}

		internal ShapeNode NewShapeNode(RectangleF bounds, Shape shape)
		{
			var node = new ShapeNode();
			node.Shape = shape ?? Shape.Rectangle;
			node.Font = Font;
			node.TextColor = TextColor;
			node.bounds = bounds;
			return node;
		}

		internal DiagramLink NewLink(DiagramNode origin, DiagramNode destination, PointF start, PointF end)
		{
			var link = new DiagramLink();
			link.Style = LinkStyle;
			link.HeadShape = LinkHeadShape;
			link.BaseShape = LinkBaseShape;
			link.Font = Font;
			link.TextColor = TextColor;
			link.ControlPoints.Add(start);
			link.ControlPoints.Add(end);
			link.diagram = this;
			link.Origin = origin ?? Dummy;
			link.Destination = destination ?? Dummy;
			if (LinkStyle != LinkStyle.Polyline)
				link.Route();
			link.diagram = null;
			return link;
		}

		private void AddItem(DiagramItem item)
		{
			if (items.list.Contains(item))
				return;
			InsertItem(item);
			Record(new AddItemCmd(item));
		}

		internal void InsertItem(DiagramItem item)
		{
			item.zIndex = items.list.Count == 0 ? 0 : items.list.Max(i => i.zIndex) + 1;
			item.diagram = this;
			items.list.Add(item);
			Grow(item.GetBounds());
		}

		private void RemoveItem(DiagramItem item)
		{
			if (!items.list.Contains(item))
				return;
			var cmd = new RemoveItemCmd();
			Remove(item, cmd);
			Record(cmd);
		}

		/// <summary>Removes an item with what goes with it: a node's links, its group and (AutoDeleteItems) the group's nodes.</summary>
		internal void Remove(DiagramItem item, RemoveItemCmd cmd)
		{
			if (!items.list.Contains(item))
				return;
			// The event args are created and then dropped, so a handler cannot stop the removal;
			// in the library, setting Cancel on a NodeDeleting validation event prevents the
			// deletion.
			if (item is DiagramNode && NodeDeleting != null)
				NodeDeleting(this, new NodeValidationEventArgs((DiagramNode)item));
			cmd.Items.Add(item);
			items.list.Remove(item);
			Selection.RemoveItem(item);
			if (activeItem == item)
				activeItem = null;
			var node = item as DiagramNode;
			if (node != null)
			{
				foreach (Group g in groups.list.Where(g => g.attached.Contains(node)).ToList())
				{
					cmd.Attachments.Add(Tuple.Create(g, node, g.places[node]));
					g.Detach(node);
				}
				foreach (DiagramLink link in node.GetAllLinks())
					Remove(link, cmd);
			}
			Group own = groups.list.FirstOrDefault(g => g.MainItem == item);
			if (own != null)
			{
				RemoveGroup(own);
				cmd.Groups.Add(own);
				if (own.AutoDeleteItems)
				{
					foreach (DiagramNode n in own.attached.ToList())
						Remove(n, cmd);
				}
			}
		}

		internal void AddGroup(Group group)
		{
			if (!groups.list.Contains(group))
				groups.list.Add(group);
		}

		internal void RemoveGroup(Group group)
		{
			groups.list.Remove(group);
		}

		internal void SetActiveItem(DiagramItem item)
		{
			DiagramItem old = activeItem;
			activeItem = item;
			if (old != item && old is DiagramNode && NodeDeactivated != null)
				NodeDeactivated(this, new NodeEventArgs((DiagramNode)old));
		}

		internal void RaiseSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		internal void RaiseSelected(DiagramItem item)
		{
			if (item is DiagramNode && NodeSelected != null)
				NodeSelected(this, new NodeEventArgs((DiagramNode)item));
			else if (item is DiagramLink && LinkSelected != null)
				LinkSelected(this, new LinkEventArgs((DiagramLink)item));
		}

		internal void RaiseDeselected(DiagramItem item)
		{
			if (item is DiagramNode && NodeDeselected != null)
				NodeDeselected(this, new NodeEventArgs((DiagramNode)item));
		}

		internal void RaiseNodeCreated(DiagramNode node)
		{
			if (NodeCreated != null)
				NodeCreated(this, new NodeEventArgs(node));
		}

		internal void RaiseLinkCreated(DiagramLink link)
		{
			if (LinkCreated != null)
				LinkCreated(this, new LinkEventArgs(link));
		}

		internal void RaiseNodeModifying(DiagramNode node)
		{
			// The args are never read after the handler returns, so setting Cancel has no effect
			// here, unlike the library's NodeModifying validation event, where it refuses the
			// change.
			if (NodeModifying != null)
				NodeModifying(this, new NodeValidationEventArgs(node));
		}

		internal void RaiseSelectionMoving()
		{
			// The args are discarded after the handler runs, so setting Cancel does not stop the
			// move, unlike the library, where cancelling SelectionMoving keeps the selection in
			// place.
			if (SelectionMoving != null)
				SelectionMoving(this, new ValidationEventArgs());
		}

		internal void RaiseSelectionMoved()
		{
			if (SelectionMoved != null)
				SelectionMoved(this, EventArgs.Empty);
		}

		internal void RaiseDestinationAnchorChanged(DiagramLink link)
		{
			if (DestinationAnchorChanged != null)
				DestinationAnchorChanged(this, new AnchorPointEventArgs(link));
		}

		internal void RaiseDrawAdjustmentHandles(DiagramItem item, Graphics g)
		{
			if (DrawAdjustmentHandles != null)
				DrawAdjustmentHandles(this, new DrawItemEventArgs(item, g));
		}

		internal void RaiseDrawBackground(Graphics g)
		{
			if (DrawBackground != null)
				DrawBackground(this, new DiagramEventArgs(g));
		}

		/// <summary>Copies the selected items of <paramref name="source"/> (links only when both ends come along or are free,
		/// groups whose main item comes along).</summary>
		public SelectionCopy CopySelection(Diagram source, bool unconnectedLinks, bool copyGroups)
		{
			List<DiagramItem> chosen = source.Selection.Items.ToList();
			if (chosen.Count == 0)
				return null;
			var groupsCopy = new GroupCollection();
			DiagramItemCollection copied = CopyItems(chosen, source.groups.list, groupsCopy, source.Dummy, null);
			return new SelectionCopy(source, copied, groupsCopy);
		}

		/// <summary>Adds copies of the copied items, moved by (dx, dy), selects them and records them in the composite command.</summary>
		public void PasteSelection(Diagram target, SelectionCopy copy, CompositeCmd command, float dx, float dy)
		{
			var groupsCopy = new GroupCollection();
			DiagramItemCollection pasted = CopyItems(copy.ItemList.ToList(), copy.Groups.list, groupsCopy, copy.Source != null ? copy.Source.Dummy : null, target.Dummy);
			target.Selection.Clear();
			foreach (DiagramItem item in pasted)
			{
				item.Offset(dx, dy);
				target.InsertItem(item);
				var add = new AddItemCmd(item);
				add.diagram = target;
				if (command != null)
					command.Add(add);
				else
					target.Record(add);
			}
			foreach (Group g in groupsCopy)
			{
				target.AddGroup(g);
				Group group = g;
				if (command != null)
					command.Add(new ActionCmd("Paste group", () => target.RemoveGroup(group), () => target.AddGroup(group)));
			}
			foreach (DiagramItem item in pasted)
				target.Selection.AddItem(item);
		}

		/// <summary>Clones items, re-pointing link ends and groups at the clones; ends outside the set go to the dummy.</summary>
		private static DiagramItemCollection CopyItems(List<DiagramItem> chosen, IEnumerable<Group> sourceGroups, GroupCollection groupsOut, DummyNode sourceDummy, DummyNode targetDummy)
		{
			var map = new Dictionary<DiagramItem, DiagramItem>();
			var result = new DiagramItemCollection();
			foreach (DiagramItem item in chosen.Where(i => i is DiagramNode))
			{
				DiagramItem clone = item.Clone(true);
				map[item] = clone;
				result.list.Add(clone);
			}
			foreach (DiagramLink link in chosen.OfType<DiagramLink>())
			{
				var clone = (DiagramLink)link.Clone(true);
				clone.SetEnds(MapEnd(link.Origin, map, targetDummy), MapEnd(link.Destination, map, targetDummy));
				map[link] = clone;
				result.list.Add(clone);
			}
			foreach (Group g in sourceGroups)
			{
				DiagramItem main;
				if (!map.TryGetValue(g.MainItem, out main))
					continue;
				var group = new Group(main) { FollowMasterRotation = g.FollowMasterRotation, AutoDeleteItems = g.AutoDeleteItems };
				foreach (DiagramNode n in g.attached)
				{
					DiagramItem m;
					if (map.TryGetValue(n, out m))
						group.Attach((DiagramNode)m, g.places[n]);
				}
				groupsOut.list.Add(group);
			}
			return result;
		}

		private static DiagramNode MapEnd(DiagramNode end, Dictionary<DiagramItem, DiagramItem> map, DummyNode dummy)
		{
			DiagramItem m;
			if (end != null && map.TryGetValue(end, out m))
				return (DiagramNode)m;
			return dummy;
		}
	}
}
