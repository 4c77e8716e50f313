// Stand-in for the diagram library's Windows Forms controls (MindFusion.Diagramming.WinForms): DiagramView paints a
// Diagram and takes mouse and keyboard input (select, move, resize, draw shapes and links, in-place text editing);
// Ruler hosts the view with rulers along its top and left edges. Written from the callers in the editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MindFusion.Diagramming.Commands;

namespace MindFusion.Diagramming.WinForms
{
	public delegate void InPlaceEditEventHandler(object sender, InPlaceEditEventArgs e);

	public class InPlaceEditEventArgs : EventArgs
	{
		public InPlaceEditEventArgs(DiagramItem node)
		{
			Node = node;
		}

		public DiagramItem Node { get; private set; }

		/// <summary>The control that edits the text; a handler of CreateEditControl may supply its own.</summary>
		public Control EditControl { get; set; }
	}

	public class DiagramView : Control
	{
		private enum Drag { None, Move, Resize, Point, Select, Shape, Link, Pan }

		private Diagram diagram;
		private float zoomFactor = 100;
		private float scrollX;
		private float scrollY;
		private Drag drag;
		private PointF dragStart;
		private PointF dragLast;
		private Point panStart;
		private DiagramItem dragItem;
		private int dragHandle;
		private RectangleF dragBounds;
		private List<ChangeItemCmd> changes;
		private bool moved;
		private PointF moveApplied;
		private InPlaceEditEventArgs editArgs;
		private bool ownEditControl;

		public DiagramView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.AppWorkspace;
			Diagram = new Diagram();
			AllowInplaceEdit = true;
			InplaceEditFont = Font;
		}

		public Diagram Diagram
		{
			get { return diagram; }
			set
			{
				if (diagram != null)
					diagram.Changed -= DiagramChanged;
				diagram = value;
				if (diagram != null)
					diagram.Changed += DiagramChanged;
				Invalidate();
			}
		}

		private void DiagramChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		public Behavior Behavior { get; set; }

		public DelKeyAction DelKeyAction { get; set; }

		public bool AllowInplaceEdit { get; set; }

		/// <summary>
		/// This stub only stores ControlHandlesStyle, ControlMouseAction and ModificationStart, and
		/// none of its code reads them. MindFusion's view uses these settings when it draws handles
		/// and handles the mouse.
		/// </summary>
		public HandlesStyle ControlHandlesStyle { get; set; }

		public ControlMouseAction ControlMouseAction { get; set; }

		public MouseButtonActions MiddleButtonActions { get; set; }

		public MouseButtonActions RightButtonActions { get; set; }

		public ModificationStart ModificationStart { get; set; }

		public Font InplaceEditFont { get; set; }

		/// <summary>Zoom in percent (100 = one millimetre is 3.78 pixels).</summary>
		public float ZoomFactor
		{
			get { return zoomFactor; }
			set
			{
				zoomFactor = Math.Max(5, Math.Min(2000, value));
				Changed();
			}
		}

		/// <summary>The document point shown at the left edge.</summary>
		public float ScrollX
		{
			get { return scrollX; }
			set
			{
				scrollX = value;
				Changed();
			}
		}

		/// <summary>The document point shown at the top edge.</summary>
		public float ScrollY
		{
			get { return scrollY; }
			set
			{
				scrollY = value;
				Changed();
			}
		}

		public event InPlaceEditEventHandler CreateEditControl;
		public event InPlaceEditEventHandler DestroyEditControl;
		public event InPlaceEditEventHandler EnterInplaceEditMode;
		public event InPlaceEditEventHandler LeaveInplaceEditMode;

		private float UnitScale
		{
			get { return zoomFactor / 100 * Diagram.PixelsPerUnit; }
		}

		private void Changed()
		{
			Invalidate();
			if (Parent != null)
				Parent.Invalidate();
		}

		/// <summary>Zooms and scrolls so that the diagram's bounds fill the view.</summary>
		public void ZoomToFit()
		{
			RectangleF b = Diagram.ItemsBounds(diagram.Items);
			if (b.IsEmpty)
				b = diagram.Bounds;
			if (b.Width <= 0 || b.Height <= 0 || ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;
			zoomFactor = Math.Min(ClientSize.Width / (b.Width * Diagram.PixelsPerUnit), ClientSize.Height / (b.Height * Diagram.PixelsPerUnit)) * 100;
			scrollX = b.X;
			scrollY = b.Y;
			Changed();
		}

		internal PointF ClientToDoc(Point p)
		{
			return new PointF(p.X / UnitScale + scrollX, p.Y / UnitScale + scrollY);
		}

		public RectangleF ClientToDoc(Rectangle r)
		{
			PointF a = ClientToDoc(r.Location);
			return new RectangleF(a.X, a.Y, r.Width / UnitScale, r.Height / UnitScale);
		}

		internal Point DocToClient(PointF p)
		{
			return new Point((int)Math.Round((p.X - scrollX) * UnitScale), (int)Math.Round((p.Y - scrollY) * UnitScale));
		}

		public Rectangle DocToClient(RectangleF r)
		{
			Point a = DocToClient(r.Location);
			return new Rectangle(a.X, a.Y, (int)Math.Round(r.Width * UnitScale), (int)Math.Round(r.Height * UnitScale));
		}

		/// <summary>Prints the diagram on the default printer, scaled to fit the page.</summary>
		public void Print()
		{
			using (var document = CreatePrintDocument())
				document.Print();
		}

		/// <summary>Shows the printed page in a preview window.</summary>
		public void PrintPreview()
		{
			using (var document = CreatePrintDocument())
			using (var preview = new PrintPreviewDialog { Document = document })
				preview.ShowDialog(FindForm());
		}

		private System.Drawing.Printing.PrintDocument CreatePrintDocument()
		{
			var document = new System.Drawing.Printing.PrintDocument();
			document.PrintPage += (s, e) =>
			{
				using (Image image = diagram.CreateImage())
				{
					Rectangle page = e.MarginBounds;
					float scale = Math.Min(1, Math.Min((float)page.Width / image.Width, (float)page.Height / image.Height));
					e.Graphics.DrawImage(image, page.X, page.Y, image.Width * scale, image.Height * scale);
				}
			};
			return document;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			if (diagram == null)
				return;
			g.ScaleTransform(UnitScale, UnitScale);
			g.TranslateTransform(-scrollX, -scrollY);
			diagram.Draw(g, ClientToDoc(ClientRectangle), true);
			if (drag == Drag.Select || drag == Drag.Shape)
			{
				using (var pen = new Pen(Color.Black, 0) { DashStyle = DashStyle.Dash })
				{
					RectangleF r = Rect(dragStart, dragLast);
					g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				}
			}
			else if (drag == Drag.Link)
			{
				using (var pen = new Pen(Color.Black, 0))
					g.DrawLine(pen, dragStart, dragLast);
			}
			base.OnPaint(e);
		}

		private static RectangleF Rect(PointF a, PointF b)
		{
			return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		/// <summary>The topmost item under p (nodes before links).</summary>
		private DiagramItem ItemAt(PointF p)
		{
			IEnumerable<DiagramItem> top = diagram.Items.Select((item, i) => new { item, i })
				.OrderByDescending(x => x.item.zIndex).ThenByDescending(x => x.i).Select(x => x.item).ToList();
			return top.OfType<DiagramNode>().FirstOrDefault(n => n.HitTest(p)) ?? (DiagramItem)top.OfType<DiagramLink>().FirstOrDefault(l => l.HitTest(p));
		}

		private float HandleReach
		{
			get { return Math.Max(Renderer.HandleSize, 5 / UnitScale); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			base.OnMouseDown(e);
			if (editArgs != null)
				EndEdit(true);
			PointF p = ClientToDoc(e.Location);
			dragStart = dragLast = p;
			moved = false;
			moveApplied = PointF.Empty;
			if (e.Button == MouseButtons.Right && RightButtonActions == MouseButtonActions.Pan ||
				e.Button == MouseButtons.Middle && MiddleButtonActions == MouseButtonActions.Pan)
			{
				drag = Drag.Pan;
				panStart = e.Location;
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;
			if (StartHandleDrag(p))
				return;
			DiagramItem hit = ItemAt(p);
			// Only DrawLinks and DrawShapes get a drawing mode of their own in this stub. Every
			// other Behavior value falls through to select and move, whereas MindFusion's view
			// gives several other values their own drawing behavior.
			if (Behavior == Behavior.DrawLinks && (hit == null || hit is DiagramNode))
			{
				dragItem = hit;
				drag = Drag.Link;
				return;
			}
			if (hit == null)
			{
				drag = Behavior == Behavior.DrawShapes ? Drag.Shape : Drag.Select;
				if (drag == Drag.Select && (ModifierKeys & Keys.Control) == 0)
					diagram.Selection.Clear();
				return;
			}
			if ((ModifierKeys & (Keys.Control | Keys.Shift)) != 0)
			{
				if (diagram.Selection.Items.Contains(hit))
					diagram.Selection.RemoveItem(hit);
				else
					diagram.Selection.AddItem(hit);
			}
			else if (!diagram.Selection.Items.Contains(hit))
			{
				diagram.Selection.Clear();
				diagram.Selection.AddItem(hit);
			}
			else
			{
				diagram.SetActiveItem(hit);
			}
			drag = Drag.Move;
			StartChanges(diagram.Selection.Items.Where(i => !i.Locked));
			Invalidate();
		}

		/// <summary>A press on a handle of the single selected item starts a resize (node) or a point move (link).</summary>
		private bool StartHandleDrag(PointF p)
		{
			if (diagram.Selection.Items.Count != 1 || diagram.Selection.Items[0].Locked)
				return false;
			DiagramItem item = diagram.Selection.Items[0];
			PointF[] handles = item is DiagramLink ? ((DiagramLink)item).ControlPoints.ToArray() : Renderer.HandlePoints(item.GetBounds());
			for (int i = 0; i < handles.Length; i++)
			{
				if (Math.Abs(handles[i].X - p.X) <= HandleReach && Math.Abs(handles[i].Y - p.Y) <= HandleReach)
				{
					dragItem = item;
					dragHandle = i;
					dragBounds = item.GetBounds();
					drag = item is DiagramLink ? Drag.Point : Drag.Resize;
					StartChanges(new[] { item });
					return true;
				}
			}
			return false;
		}

		/// <summary>Snapshots the items a drag may change: them, the links of their nodes and the nodes of their groups.</summary>
		private void StartChanges(IEnumerable<DiagramItem> items)
		{
			var all = new List<DiagramItem>();
			var queue = new Queue<DiagramItem>(items);
			while (queue.Count > 0)
			{
				DiagramItem item = queue.Dequeue();
				if (all.Contains(item))
					continue;
				all.Add(item);
				var node = item as DiagramNode;
				if (node == null)
					continue;
				foreach (DiagramLink link in node.GetAllLinks())
					queue.Enqueue(link);
				Group g = node.SubordinateGroup;
				if (g != null)
					foreach (DiagramNode n in g.AttachedNodes)
						queue.Enqueue(n);
			}
			changes = all.Select(i => new ChangeItemCmd(i, "Modify")).ToList();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (drag == Drag.None)
				return;
			if (drag == Drag.Pan)
			{
				scrollX -= (e.X - panStart.X) / UnitScale;
				scrollY -= (e.Y - panStart.Y) / UnitScale;
				panStart = e.Location;
				Changed();
				return;
			}
			PointF p = ClientToDoc(e.Location);
			dragLast = p;
			moved = true;
			switch (drag)
			{
				case Drag.Move:
					MoveSelection(p);
					break;
				case Drag.Resize:
					ResizeNode((DiagramNode)dragItem, p);
					break;
				case Drag.Point:
					var link = (DiagramLink)dragItem;
					link.ControlPoints[dragHandle] = p;
					link.UpdateFromPoints();
					break;
			}
			Invalidate();
		}

		/// <summary>Moves the selected nodes (and the free part of a lone selected link) so the selection follows the mouse; links
		/// attached to the nodes follow their ends, other links in a larger selection are left to SelectionMoving handlers.</summary>
		private void MoveSelection(PointF p)
		{
			List<DiagramItem> sel = diagram.Selection.Items.Where(i => !i.Locked).ToList();
			if (sel.Count == 0)
				return;
			float dx = p.X - dragStart.X, dy = p.Y - dragStart.Y;
			DiagramItem lead = sel.Contains(diagram.ActiveItem) ? diagram.ActiveItem : sel[0];
			ChangeItemCmd leadStart = changes.FirstOrDefault(c => c.Item == lead);
			RectangleF start = leadStart != null ? StartBounds(leadStart) : lead.GetBounds();
			PointF target = diagram.AlignPointToGrid(new PointF(start.X + dx, start.Y + dy));
			dx = target.X - start.X - moveApplied.X;
			dy = target.Y - start.Y - moveApplied.Y;
			moveApplied = new PointF(target.X - start.X, target.Y - start.Y);
			if (dx == 0 && dy == 0)
				return;
			foreach (DiagramItem item in sel)
			{
				if (item is DiagramNode)
				{
					item.Offset(dx, dy);
					diagram.RaiseNodeModifying((DiagramNode)item);
				}
				else if (sel.Count == 1)
				{
					((DiagramLink)item).OffsetFree(dx, dy);
				}
			}
			diagram.RaiseSelectionMoving();
		}

		private static RectangleF StartBounds(ChangeItemCmd change)
		{
			return change.StartBounds;
		}

		/// <summary>Drags handle dragHandle (corners 0-3 clockwise from top-left, then edge middles) of a node's box.</summary>
		private void ResizeNode(DiagramNode node, PointF p)
		{
			p = diagram.AlignPointToGrid(p);
			RectangleF r = dragBounds;
			float l = r.Left, t = r.Top, rt = r.Right, b = r.Bottom;
			switch (dragHandle)
			{
				case 0: l = p.X; t = p.Y; break;
				case 1: rt = p.X; t = p.Y; break;
				case 2: rt = p.X; b = p.Y; break;
				case 3: l = p.X; b = p.Y; break;
				case 4: t = p.Y; break;
				case 5: rt = p.X; break;
				case 6: b = p.Y; break;
				case 7: l = p.X; break;
			}
			var nr = RectangleF.FromLTRB(Math.Min(l, rt - 1), Math.Min(t, b - 1), Math.Max(rt, l + 1), Math.Max(b, t + 1));
			var shape = node as ShapeNode;
			if (shape != null && shape.Constraints.KeepRatio && r.Height > 0)
			{
				float ratio = r.Width / r.Height;
				if (dragHandle == 4 || dragHandle == 6)
					nr.Width = nr.Height * ratio;
				else
					nr.Height = nr.Width / ratio;
				if (dragHandle == 0 || dragHandle == 1)
					nr.Y = r.Bottom - nr.Height;
				if (dragHandle == 0 || dragHandle == 3)
					nr.X = r.Right - nr.Width;
			}
			node.SetBounds(nr);
			diagram.RaiseNodeModifying(node);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Drag done = drag;
			drag = Drag.None;
			PointF p = ClientToDoc(e.Location);
			switch (done)
			{
				case Drag.Move:
				case Drag.Resize:
				case Drag.Point:
					if (done == Drag.Point)
						ReattachEnd((DiagramLink)dragItem, p);
					if (moved)
						RecordChanges(done == Drag.Move ? "Move" : "Modify");
					if (done == Drag.Move && moved)
						diagram.RaiseSelectionMoved();
					break;
				case Drag.Select:
					RectangleF area = Rect(dragStart, p);
					foreach (DiagramItem item in diagram.Items.ToList())
					{
						if (area.Contains(item.GetBounds()))
							diagram.Selection.AddItem(item);
					}
					break;
				case Drag.Shape:
					CreateShape(Rect(diagram.AlignPointToGrid(dragStart), diagram.AlignPointToGrid(p)));
					break;
				case Drag.Link:
					CreateLink(dragItem as DiagramNode, ItemAt(p) as DiagramNode, p);
					break;
			}
			changes = null;
			dragItem = null;
			Invalidate();
		}

		/// <summary>A dragged end point goes onto the node under it, or becomes free.</summary>
		private void ReattachEnd(DiagramLink link, PointF p)
		{
			if (dragHandle != 0 && dragHandle != link.ControlPoints.Count - 1)
				return;
			var node = diagram.Items.OfType<DiagramNode>().Where(n => n.HitTest(p)).OrderByDescending(n => n.zIndex).FirstOrDefault();
			if (dragHandle == 0)
			{
				link.SetEnds(node ?? diagram.Dummy, link.Destination);
				link.FitEnd(true);
			}
			else
			{
				DiagramNode old = link.Destination;
				link.SetEnds(link.Origin, node ?? diagram.Dummy);
				link.FitEnd(false);
				if (old != link.Destination)
					diagram.RaiseDestinationAnchorChanged(link);
			}
		}

		private void RecordChanges(string title)
		{
			if (changes == null || changes.Count == 0)
				return;
			foreach (ChangeItemCmd change in changes)
				change.Execute();
			diagram.UndoManager.History.MergeUndoRecords(changes.Count, title);
		}

		private void CreateShape(RectangleF r)
		{
			if (r.Width < 2 || r.Height < 2)
				r = new RectangleF(r.X, r.Y, 30, 20);
			ShapeNode node = diagram.Factory.CreateShapeNode(r, diagram.DefaultShape);
			diagram.RaiseNodeCreated(node);
			diagram.Selection.Clear();
			diagram.Selection.AddItem(node);
		}

		private void CreateLink(DiagramNode origin, DiagramNode destination, PointF end)
		{
			if (origin == null && destination == null && Math.Abs(end.X - dragStart.X) + Math.Abs(end.Y - dragStart.Y) < 2)
				return;
			if (origin != null && origin == destination)
				return;
			DiagramLink link = diagram.NewLink(origin, destination, dragStart, end);
			diagram.Items.Add(link);
			diagram.RaiseLinkCreated(link);
			diagram.Selection.Clear();
			diagram.Selection.AddItem(link);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (!AllowInplaceEdit)
				return;
			var node = ItemAt(ClientToDoc(PointToClient(MousePosition))) as ShapeNode;
			if (node != null && !node.Locked)
				BeginEdit(node);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || editArgs != null)
				return;
			if (e.KeyCode == Keys.Delete && DelKeyAction == DelKeyAction.DeleteSelectedItems)
			{
				List<DiagramItem> doomed = diagram.Selection.Items.ToList();
				int start = diagram.UndoManager.History.position;
				foreach (DiagramItem item in doomed)
					diagram.Items.Remove(item);
				if (diagram.UndoManager.History.position - start > 1)
					diagram.UndoManager.History.MergeUndoRecords(diagram.UndoManager.History.position - start, "Delete");
				diagram.Selection.Clear();
				Invalidate();
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Delete || key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
		}

		/// <summary>Starts editing a node's text: CreateEditControl may supply the edit control (else a text box is made),
		/// then EnterInplaceEditMode is raised.</summary>
		public void BeginEdit(DiagramItem item)
		{
			var node = item as ShapeNode;
			if (node == null)
				return;
			if (editArgs != null)
				EndEdit(true);
			var args = new InPlaceEditEventArgs(node);
			editArgs = args;
			if (CreateEditControl != null)
				CreateEditControl(this, args);
			ownEditControl = args.EditControl == null;
			if (ownEditControl)
			{
				var box = new TextBox { Multiline = true, Text = node.Text, Font = InplaceEditFont ?? Font, Bounds = DocToClient(node.GetRotatedBounds()) };
				box.KeyDown += (s, k) =>
				{
					if (k.KeyCode == Keys.Escape)
						EndEdit(false);
					else if (k.KeyCode == Keys.Enter && k.Control)
						EndEdit(true);
				};
				box.Leave += (s, k) => EndEdit(true);
				Controls.Add(box);
				args.EditControl = box;
			}
			if (EnterInplaceEditMode != null)
				EnterInplaceEditMode(this, args);
			if (editArgs == args && args.EditControl != null)
				args.EditControl.Focus();
		}

		/// <summary>Ends editing: LeaveInplaceEditMode, the text written back (own text box, when accepted), DestroyEditControl.</summary>
		public void EndEdit(bool accept)
		{
			InPlaceEditEventArgs args = editArgs;
			if (args == null)
				return;
			editArgs = null;
			if (LeaveInplaceEditMode != null)
				LeaveInplaceEditMode(this, args);
			var node = (ShapeNode)args.Node;
			if (ownEditControl && accept && args.EditControl.Text != node.Text)
			{
				var change = new ChangeItemCmd(node, "Edit text");
				node.Text = args.EditControl.Text;
				change.Execute();
			}
			if (DestroyEditControl != null)
				DestroyEditControl(this, args);
			if (ownEditControl)
			{
				Controls.Remove(args.EditControl);
				args.EditControl.Dispose();
			}
			Invalidate();
		}
	}

	/// <summary>Hosts a DiagramView and draws rulers (millimetres or pixels) along its top and left edges.</summary>
	public class Ruler : Control
	{
		private const int Thickness = 20;

		public Ruler()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			unit = RulerUnit.Millimeter;
			TextColor = SystemColors.ControlText;
			BackColor = SystemColors.Control;
		}

		private RulerUnit unit;

		public RulerUnit Unit
		{
			get { return unit; }
			set { unit = value; Invalidate(); }
		}

		public Color TextColor { get; set; }

		private DiagramView View
		{
			get { return Controls.OfType<DiagramView>().FirstOrDefault(); }
		}

		/// <summary>The view fills the ruler inside the ruler strips.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			DiagramView view = View;
			if (view != null)
			{
				view.Dock = DockStyle.None;
				view.SetBounds(Thickness, Thickness, Math.Max(0, Width - Thickness), Math.Max(0, Height - Thickness));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			DiagramView view = View;
			if (view == null)
				return;
			float mmPerUnit = Unit == RulerUnit.Millimeter ? 1 : 25.4f / 96;
			float step = Unit == RulerUnit.Millimeter ? 10 : 50;
			using (var pen = new Pen(TextColor))
			using (var brush = new SolidBrush(TextColor))
			using (var font = new Font(FontFamily.GenericSansSerif, 7f))
			{
				RectangleF doc = view.ClientToDoc(view.ClientRectangle);
				float first = (float)Math.Floor(doc.Left / mmPerUnit / step) * step;
				for (float u = first; u * mmPerUnit <= doc.Right; u += step)
				{
					int x = view.DocToClient(new PointF(u * mmPerUnit, doc.Top)).X + Thickness;
					g.DrawLine(pen, x, Thickness / 2, x, Thickness);
					g.DrawString(u.ToString("0"), font, brush, x + 1, 0);
				}
				first = (float)Math.Floor(doc.Top / mmPerUnit / step) * step;
				for (float u = first; u * mmPerUnit <= doc.Bottom; u += step)
				{
					int y = view.DocToClient(new PointF(doc.Left, u * mmPerUnit)).Y + Thickness;
					g.DrawLine(pen, Thickness / 2, y, Thickness, y);
					g.DrawString(u.ToString("0"), font, brush, 0, y + 1);
				}
			}
		}
	}
}
