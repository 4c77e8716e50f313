// Stand-in for the diagram library's undo commands (MindFusion.Diagramming.Commands): Command, ChangeItemCmd,
// CompositeCmd, AddItemCmd, CommandCollection and the UndoManager with its history. Written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MindFusion.Diagramming.Commands
{
	/// <summary>An undoable action. Execute() runs it and records it in the diagram's history.</summary>
	public abstract class Command
	{
		internal Diagram diagram;

		protected Command(string title)
		{
			Title = title;
		}

		public string Title { get; internal set; }

		/// <summary>Runs the command and records it for undo.</summary>
		public void Execute()
		{
			Execute(true);
			if (diagram != null)
				diagram.Record(this);
		}

		protected virtual void Execute(bool undoEnabled)
		{
		}

		protected virtual void Undo()
		{
		}

		protected virtual void Redo()
		{
		}

		internal void RunExecute(bool undoEnabled)
		{
			Execute(undoEnabled);
		}

		internal void RunUndo()
		{
			Undo();
		}

		internal void RunRedo()
		{
			Redo();
		}
	}

	/// <summary>Snapshots an item when made and again when executed; undo and redo put those states back.</summary>
	public class ChangeItemCmd : Command
	{
		private readonly DiagramItem item;
		private readonly DiagramItem before;
		private DiagramItem after;

		public ChangeItemCmd(DiagramItem item, string title)
			: base(title)
		{
			this.item = item;
			diagram = item.diagram;
			before = item.Clone(false);
		}

		internal DiagramItem Item
		{
			get { return item; }
		}

		internal RectangleF StartBounds
		{
			get { return before.GetBounds(); }
		}

		protected override void Execute(bool undoEnabled)
		{
			after = item.Clone(false);
		}

		protected override void Undo()
		{
			DiagramItem.CopyFields(before, item);
			item.Restored();
		}

		protected override void Redo()
		{
			DiagramItem.CopyFields(after, item);
			item.Restored();
		}
	}

	/// <summary>Several commands undone and redone as one.</summary>
	public class CompositeCmd : Command
	{
		private readonly List<Command> subCommands = new List<Command>();

		public CompositeCmd(string title)
			: base(title)
		{
		}

		public IEnumerable<Command> SubCommands
		{
			get { return subCommands; }
		}

		internal void Add(Command command)
		{
			subCommands.Add(command);
		}

		protected override void Execute(bool undoEnabled)
		{
			foreach (Command c in subCommands)
				c.RunExecute(undoEnabled);
		}

		protected override void Undo()
		{
			for (int i = subCommands.Count - 1; i >= 0; i--)
				subCommands[i].RunUndo();
		}

		protected override void Redo()
		{
			foreach (Command c in subCommands)
				c.RunRedo();
		}
	}

	/// <summary>An item added to the diagram.</summary>
	public class AddItemCmd : Command
	{
		public AddItemCmd(DiagramItem item)
			: base("Add")
		{
			Item = item;
			diagram = item.diagram;
		}

		public DiagramItem Item { get; private set; }

		protected override void Execute(bool undoEnabled)
		{
			if (!diagram.Items.Contains(Item))
				diagram.InsertItem(Item);
		}

		protected override void Undo()
		{
			diagram.Remove(Item, new RemoveItemCmd());
		}

		protected override void Redo()
		{
			Execute(true);
		}
	}

	/// <summary>Items removed together (a node with its links and group); undo puts them back.</summary>
	internal class RemoveItemCmd : Command
	{
		internal readonly List<DiagramItem> Items = new List<DiagramItem>();
		internal readonly List<Group> Groups = new List<Group>();
		internal readonly List<Tuple<Group, DiagramNode, RectangleF>> Attachments = new List<Tuple<Group, DiagramNode, RectangleF>>();

		public RemoveItemCmd()
			: base("Delete")
		{
		}

		protected override void Undo()
		{
			foreach (DiagramItem item in Items)
			{
				int z = item.zIndex;
				diagram.InsertItem(item);
				item.zIndex = z;
			}
			foreach (Group g in Groups)
				diagram.AddGroup(g);
			foreach (var a in Attachments)
				a.Item1.Attach(a.Item2, a.Item3);
		}

		protected override void Redo()
		{
			foreach (DiagramItem item in Items)
				diagram.Remove(item, new RemoveItemCmd());
		}
	}

	/// <summary>A recorded change given as an undo and a redo action.</summary>
	internal class ActionCmd : Command
	{
		private readonly Action undo;
		private readonly Action redo;

		public ActionCmd(string title, Action undo, Action redo)
			: base(title)
		{
			this.undo = undo;
			this.redo = redo;
		}

		protected override void Undo()
		{
			undo();
		}

		protected override void Redo()
		{
			redo();
		}
	}

	public class CommandCollection : MindFusion.Drawing.ListCollection<Command>
	{
		public CommandCollection()
		{
		}

		public CommandCollection(int capacity)
		{
			list.Capacity = capacity;
		}

		public void Add(Command command)
		{
			list.Add(command);
		}
	}

	/// <summary>The recorded commands and the position between the undone and the done ones.</summary>
	public class UndoHistory
	{
		private readonly List<Command> records = new List<Command>();
		internal int position;

		/// <summary>The command Undo would undo next, or null.</summary>
		public Command NextUndo
		{
			get { return position > 0 ? records[position - 1] : null; }
		}

		/// <summary>The command Redo would redo next, or null.</summary>
		public Command NextRedo
		{
			get { return position < records.Count ? records[position] : null; }
		}

		internal void Add(Command command)
		{
			records.RemoveRange(position, records.Count - position);
			records.Add(command);
			position++;
		}

		/// <summary>Folds the last <paramref name="count"/> records (as many as there are) into one composite record.</summary>
		public void MergeUndoRecords(int count, string title)
		{
			count = Math.Min(count, position);
			if (count <= 0)
				return;
			var composite = new CompositeCmd(title);
			int start = position - count;
			foreach (Command c in records.GetRange(start, count))
			{
				composite.diagram = c.diagram;
				composite.Add(c);
			}
			records.RemoveRange(start, records.Count - start);
			records.Add(composite);
			position = records.Count;
		}

		internal bool Undo()
		{
			if (position == 0)
				return false;
			records[--position].RunUndo();
			return true;
		}

		internal bool Redo()
		{
			if (position >= records.Count)
				return false;
			records[position++].RunRedo();
			return true;
		}
	}

	public class UndoManager
	{
		private readonly Diagram diagram;

		internal UndoManager(Diagram diagram)
		{
			this.diagram = diagram;
			History = new UndoHistory();
		}

		public UndoHistory History { get; private set; }

		public void Undo()
		{
			diagram.suppressUndo++;
			try { History.Undo(); }
			finally { diagram.suppressUndo--; }
		}

		public void Redo()
		{
			diagram.suppressUndo++;
			try { History.Redo(); }
			finally { diagram.suppressUndo--; }
		}

		/// <summary>A new composite command; Execute() on it records it.</summary>
		public CompositeCmd StartComposite(string title)
		{
			var cmd = new CompositeCmd(title);
			cmd.diagram = diagram;
			return cmd;
		}
	}
}
