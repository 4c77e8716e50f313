using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MindFusion.Diagramming;
using ProcessMap3;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Editor
{
    /// <summary>
    /// The editing commands of the editor window, started as the program does (no server).
    /// </summary>
    [Collection("Editor window")]
    public class EditingTests : IDisposable
    {
        private readonly Form _view;

        public EditingTests()
        {
            _view = (Form)Activator.CreateInstance(typeof(ProcessMapEditorView), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { true }, null);
            Assert.True((bool)Invoke("Init"));
        }

        private ProcessMapEditorController Controller
        {
            get { return ((ProcessMapEditorView)_view).Controller; }
        }

        private Diagram Diagram
        {
            get { return Controller.Model.Diagram; }
        }

        private object Invoke(string method, params object[] args)
        {
            return typeof(ProcessMapEditorView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_view, args);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(ProcessMapEditorView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_view);
        }

        private ShapeNode Node(float x, float y, float width, float height)
        {
            ShapeNode node = Diagram.Factory.CreateShapeNode(x, y, width, height);
            node.Tag = new ProcessItem();
            return node;
        }

        public void Dispose()
        {
            DataFactory.Instance.DataService = null;
            _view.Dispose();
        }

        [Fact]
        public void AlignLinesTheSelectionUpOnItsBoundsAndUndoPutsItBack()
        {
            ShapeNode left = Node(10, 10, 30, 20);
            ShapeNode right = Node(80, 50, 20, 10);
            Diagram.Selection.AddItem(left);
            Diagram.Selection.AddItem(right);

            Controller.AlignSelectedHorizontally(StringAlignment.Far);
            Controller.AlignSelectedVertically(StringAlignment.Center);

            Assert.Equal(new RectangleF(70, 25, 30, 20), left.Bounds);
            Assert.Equal(new RectangleF(80, 30, 20, 10), right.Bounds);

            Controller.Undo();
            Controller.Undo();

            Assert.Equal(new RectangleF(10, 10, 30, 20), left.Bounds);
            Assert.Equal(new RectangleF(80, 50, 20, 10), right.Bounds);
        }

        [Fact]
        public void UndoRedoAndCutAreEnabledOnlyWhenTheyCanAct()
        {
            Invoke("SyncUIToEditState", null, EventArgs.Empty);
            Assert.False(Field<ButtonItem>("undoButton").Enabled);
            Assert.False(Field<ButtonItem>("cutButton").Enabled);

            ShapeNode node = Node(10, 10, 30, 20);
            Diagram.Selection.AddItem(node);
            Invoke("SyncUIToEditState", null, EventArgs.Empty);
            Assert.True(Field<ButtonItem>("undoButton").Enabled);
            Assert.False(Field<ButtonItem>("redoButton").Enabled);
            Assert.True(Field<ButtonItem>("cutButton").Enabled);

            Controller.Undo();
            Diagram.Selection.Clear();
            Invoke("SyncUIToEditState", null, EventArgs.Empty);
            Assert.True(Field<ButtonItem>("redoButton").Enabled);
            Assert.False(Field<ButtonItem>("cutButton").Enabled);
        }

        [Fact]
        public void ArrowKeysNudgeTheSelectionOneUnitOrOneGridStepAsOneUndoStep()
        {
            ShapeNode node = Node(20, 20, 30, 20);
            Diagram.Selection.AddItem(node);

            Invoke("Diagram_KeyDown", null, new KeyEventArgs(Keys.Right));
            Assert.Equal(21, node.Bounds.X);

            Controller.Model.SnapToGridActiveState = true;
            Diagram.GridSizeX = Diagram.GridSizeY = 5;
            Invoke("Diagram_KeyDown", null, new KeyEventArgs(Keys.Down));
            Assert.Equal(25, node.Bounds.Y);

            Controller.Undo();
            Controller.Undo();
            Assert.Equal(new PointF(20, 20), node.Bounds.Location);
        }
    }
}
