/*
 * Tests that drive the editor window through reflection. Each test builds the window with its
 * non-public constructor and runs its private Init first, then calls private key, click and focus
 * handlers as the form would. Most assertions read state through the controller's Model and
 * Diagram. xUnit makes a new instance for each test, so each test starts on a fresh window.
 * Dispose clears the static data service so that a server set by one test does not reach the next
 * test in the collection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using ProcessMap.Client;
using ProcessMap.Tests.Admin;
using ProcessMap3;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Editor
{
    /// <summary>
    /// The editor's start and save use the client's static launch context and data factory, so
    /// these tests run alone, after the parallel ones.
    /// </summary>
    [CollectionDefinition("Editor window", DisableParallelization = true)]
    public class EditorWindowCollection
    {
    }

    /// <summary>
    /// The editor window started as the program does; the test runner's command line names no
    /// server, so the window opens with the default configuration.
    /// </summary>
    [Collection("Editor window")]
    public class EditorViewTests : IDisposable
    {
        private readonly Form _view;

        public EditorViewTests()
        {
            // The constructor is not public, so Activator needs NonPublic binding flags; the
            // single bool argument is passed as true.
            _view = (Form)Activator.CreateInstance(typeof(ProcessMapEditorView), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { true }, null);
            // If Init does not return true, the constructor throws, and every test in the class
            // fails before its body runs.
            Assert.True((bool)Invoke("Init"));
        }

        private ProcessMapEditorController Controller
        {
            get { return ((ProcessMapEditorView)_view).Controller; }
        }

        /// <summary>
        /// Finds a private instance method by name and calls it on the window; a void method gives
        /// null. A misspelled name makes GetMethod return null and the call throw.
        /// </summary>
        private object Invoke(string method, params object[] args)
        {
            return typeof(ProcessMapEditorView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_view, args);
        }

        /// <summary>
        /// Reads a private field of the window; the cast throws if the field's type is not T.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(ProcessMapEditorView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_view);
        }

        public void Dispose()
        {
            // DataFactory.Instance is shared by every test, so the service a save test installed
            // is removed before the next test runs.
            DataFactory.Instance.DataService = null;
            _view.Dispose();
        }

        [Fact]
        public void StartWithoutServerShowsTheModelsDiagramAndFollowsItsZoom()
        {
            var diagramView = (DiagramView)typeof(ProcessMapEditorView).GetField("diagramView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_view);
            // The view shows the very diagram object the model holds, not a copy.
            Assert.Same(Controller.Model.Diagram, diagramView.Diagram);

            Controller.Model.DiagramZoomFactor = 150;

            // Changing the model's zoom moves the view's zoom to the same value, 150 → 150f.
            Assert.Equal(150f, diagramView.ZoomFactor);
        }

        [Fact]
        public void SaveSendsTheMapAndTakesTheNameTheServerStoredItUnder()
        {
            // StoredName is the name the fake server reports back after a save; the editor is
            // expected to adopt it.
            using (var server = new FakeProcessMapService(null) { StoredName = "stored.xml" })
            {
                DataFactory.Instance.DataService = new ProcessMapServiceClient(server.ServerUrl + "/ProcessMapService.asmx");
                Controller.Model.FileName = "new map";
                Diagram diagram = Controller.Model.Diagram;
                // Two nodes with a ProcessItem tag and one link between them, so the sent map must
                // hold 2 Node elements and 1 Link element.
                ShapeNode first = diagram.Factory.CreateShapeNode(10, 10, 30, 20);
                ShapeNode second = diagram.Factory.CreateShapeNode(80, 10, 30, 20);
                first.Tag = new ProcessItem();
                second.Tag = new ProcessItem();
                var link = new DiagramLink { Origin = first, Destination = second };
                link.ControlPoints.Add(new System.Drawing.PointF(40, 20));
                link.ControlPoints.Add(new System.Drawing.PointF(80, 20));
                diagram.Items.Add(link);
                // Set so the test can see the save clear it.
                Controller.Model.AppModified = true;

                Assert.True((bool)Invoke("SaveDiagram", true));

                // The identifier sent is the map's FileName before the save; "stored.xml" replaces
                // it only afterwards.
                Assert.Equal("new map", server.Identifier);
                XDocument map = XDocument.Parse(server.Xml);
                Assert.Equal(2, map.Descendants("Node").Count());
                Assert.Single(map.Descendants("Link"));
                Assert.Equal("stored.xml", Controller.Model.FileName);
                Assert.False(Controller.Model.AppModified);
                // A successful save also makes the last command count as unmodified.
                Assert.False(Controller.CheckIfModified(Controller.LastCommand));
            }
        }

        [Fact]
        public void ARefusedSaveReturnsFalseAndKeepsTheMapName()
        {
            // With no StoredName set, this fake server refuses the save, as the assertion below
            // expects.
            using (var server = new FakeProcessMapService(null))
            {
                DataFactory.Instance.DataService = new ProcessMapServiceClient(server.ServerUrl + "/ProcessMapService.asmx");
                Controller.Model.FileName = "map.xml";
                Controller.Model.Diagram.Factory.CreateShapeNode(10, 10, 30, 20).Tag = new ProcessItem();

                // A failed save returns false and leaves FileName as it was.
                Assert.False((bool)Invoke("SaveDiagram", true));

                Assert.Equal("map.xml", Controller.Model.FileName);

                // The Save button leaves the map marked as modified when the save fails.
                Controller.Model.AppModified = true;
                // The handler is called with a null sender, like the others here.
                Invoke("SaveButtonClick", null, EventArgs.Empty);
                Assert.True(Controller.Model.AppModified);
            }
        }

        [Fact]
        public void ArrowKeysNudgeTheSelectionOneUnitOrOneGridStepAsOneUndoStep()
        {
            Diagram diagram = Controller.Model.Diagram;
            ShapeNode node = diagram.Factory.CreateShapeNode(20, 20, 30, 20);
            node.Tag = new ProcessItem();
            diagram.Selection.AddItem(node);

            // Without snapping, Right moves the node one unit: X 20 → 21.
            Invoke("Diagram_KeyDown", null, new KeyEventArgs(Keys.Right));
            Assert.Equal(21, node.Bounds.X);

            Controller.Model.SnapToGridActiveState = true;
            diagram.GridSizeX = diagram.GridSizeY = 5;
            // With snapping on and a grid of 5, Down moves by one grid step: Y 20 → 25.
            Invoke("Diagram_KeyDown", null, new KeyEventArgs(Keys.Down));
            Assert.Equal(25, node.Bounds.Y);

            Controller.Undo();
            Controller.Undo();
            // Two undos bring the node back to (20, 20), so each key press is exactly one undo
            // step.
            Assert.Equal(new System.Drawing.PointF(20, 20), node.Bounds.Location);
        }

        [Fact]
        public void RerouteAllIsOneUndoStepOfItsOwnWhenSomeLinksAreNotCascading()
        {
            Diagram diagram = Controller.Model.Diagram;
            ShapeNode first = diagram.Factory.CreateShapeNode(10, 10, 30, 20);
            ShapeNode second = diagram.Factory.CreateShapeNode(80, 60, 30, 20);
            first.Tag = new ProcessItem();
            second.Tag = new ProcessItem();
            diagram.Items.Add(new DiagramLink { Origin = first, Destination = second, Style = LinkStyle.Cascading });
            diagram.Items.Add(new DiagramLink { Origin = second, Destination = first });
            diagram.Selection.AddItem(first);
            // Nudges the first node from X 10 to 11 before the reroute.
            Invoke("Diagram_KeyDown", null, new KeyEventArgs(Keys.Right));

            Controller.RerouteAllConnectors();
            // One undo takes back only the reroute, so X stays 11; had the reroute shared a step
            // with the nudge, X would be 10.
            Controller.Undo();

            Assert.Equal(11, first.Bounds.X);
        }

        [Fact]
        public void OnAFreshMapUndoAndRedoKeysDoNothingAndAnAltTextChangeAloneAsksToSaveOnClose()
        {
            // On a fresh map, Ctrl+Z, Ctrl+Y and the Undo button must neither throw nor mark the
            // map as modified.
            Invoke("FormDotnetBar_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Z));
            Invoke("FormDotnetBar_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Y));
            Invoke("UndoButton_Click", null, EventArgs.Empty);
            Assert.False(Controller.CheckIfModified(Controller.LastCommand));

            Field<TextBoxItem>("AltTextBackgroundTextBox").Text = "Order process";
            // Losing focus commits the text box into Diagram.ToolTip, and that change alone makes
            // the map count as modified.
            Invoke("AltTextBackground_LostFocus", null, EventArgs.Empty);

            Assert.Equal("Order process", Controller.Model.Diagram.ToolTip);
            Assert.True(Controller.CheckIfModified(Controller.LastCommand));
        }

        [Fact]
        public void TheRibbonShowsTheSelectionsTextAndEachArrowAtItsOwnEnd()
        {
            Diagram diagram = Controller.Model.Diagram;
            ShapeNode ship = diagram.Factory.CreateShapeNode(10, 10, 30, 20);
            ShapeNode receive = diagram.Factory.CreateShapeNode(80, 10, 30, 20);
            ship.Tag = new ProcessItem();
            receive.Tag = new ProcessItem();
            ship.Text = "Ship order";
            receive.Text = "Receive order";
            var link = new DiagramLink { Style = LinkStyle.Bezier, Origin = ship, Destination = receive };
            diagram.Items.Add(link);
            // Routes the link so that it has control points before its ends are checked below.
            link.Route();

            diagram.Selection.AddItem(ship);
            diagram.Selection.Clear();
            // Selecting a second node after the first shows the newly selected node's text in the
            // ribbon text box.
            diagram.Selection.AddItem(receive);
            Assert.Equal("Receive order", Field<TextBoxItem>("DiagramItemTextBox").ControlText);
            // Committing unchanged text leaves the node's text as it is.
            Invoke("ItemText_LostFocus", null, EventArgs.Empty);
            Assert.Equal("Receive order", receive.Text);

            diagram.Selection.Clear();
            diagram.Selection.AddItem(link);
            var start = Field<ComboBoxItem>("comboBoxItemStartArrow");
            var end = Field<ComboBoxItem>("comboBoxItemEndArrow");
            // Single throws unless exactly one combo item carries that arrowhead as its Tag.
            start.SelectedItem = start.Items.Cast<ComboItem>().Single(i => i.Tag == ArrowHeads.Circle);
            end.SelectedItem = end.Items.Cast<ComboItem>().Single(i => i.Tag == ArrowHeads.Triangle);
            Assert.Same(ArrowHeads.Circle, link.BaseShape);
            Assert.Same(ArrowHeads.Triangle, link.HeadShape);
            diagram.Selection.Clear();
            diagram.Selection.AddItem(link);
            // Selecting the link again reads its shapes back into the combos, start for BaseShape
            // and end for HeadShape.
            Assert.Same(ArrowHeads.Circle, ((ComboItem)start.SelectedItem).Tag);
            Assert.Same(ArrowHeads.Triangle, ((ComboItem)end.SelectedItem).Tag);

            // Moved onto the curve's control point, the node still takes the link's end on its outline.
            diagram.Selection.Clear();
            diagram.Selection.AddItem(receive);
            // Moves the receiving node 40 left, from X 80 to 40.
            Controller.MoveSelectedShape(-40, 0, false);
            System.Drawing.PointF tip = link.ControlPoints[link.ControlPoints.Count - 1];
            Assert.NotEqual(link.ControlPoints[link.ControlPoints.Count - 2], tip);
            // The last control point stays on the node's left or right edge and differs from the
            // point before it.
            Assert.Contains(tip.X, new[] { receive.Bounds.Left, receive.Bounds.Right });
        }
    }
}
