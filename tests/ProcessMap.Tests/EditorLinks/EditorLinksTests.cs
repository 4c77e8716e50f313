/*
 * Checks two parts of the process map editor. The first is the link editor's email tab, whose
 * validation message is read through the tab's private error provider. The second is the copy-map
 * command, which loads saved map XML into a diagram when it is executed, undone and redone. Both
 * tests build their objects directly and need no site or server.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MindFusion.Diagramming;
using ProcessMap3.Commands;
using ProcessMap3.Controls;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.EditorLinks
{
    /// <summary>
    /// The link editor's tabs and the copy-a-map command. The tabs are controls of the editor, so
    /// these run with the editor window tests.
    /// </summary>
    [Collection("Editor window")]
    public class EditorLinksTests
    {
        /// <summary>
        /// Reads by reflection the message that the tab's private _errorProvider holds for the
        /// named private text-box field. If either field is renamed in the control, GetField
        /// returns null and this helper throws, so these tests break.
        /// </summary>
        private static string Error(Control tab, string textBox)
        {
            var provider = (ErrorProvider)tab.GetType().GetField("_errorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tab);
            return provider.GetError((Control)tab.GetType().GetField(textBox, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tab));
        }

        [Fact]
        public void EmailTabRefusesAnInvalidAddressWithItsMessageAndStoresAValidOneAsMailto()
        {
            using (var tab = new EmailTabPageControl())
            {
                // The test expects HandleLink to return true even when the address fails
                // validation. The refusal shows only in ValidationFailure and the error text, and
                // the upper-case scheme is accepted.
                Assert.True(tab.HandleLink(new ProcessItemLink { Url = "MAILTO:bob@nowhere" }));
                Assert.True(tab.ValidationFailure);
                Assert.Equal("The entered text is not a valid email address.", Error(tab, "tbMailAddress"));

                Assert.True(tab.HandleLink(new ProcessItemLink { Url = "MAILTO:bob@example.com" }));
                Assert.False(tab.ValidationFailure);
                // A valid address is expected to come back with a lower-case mailto scheme, and
                // the bare address becomes the link's default text.
                Assert.Equal("mailto:bob@example.com", tab.Url);
                Assert.Equal("bob@example.com", tab.DefaultText);
            }
        }

        [Fact]
        public void CopyMapCommandReplacesTheMapAndUndoRestoresIt()
        {
            // The map wraps this diagram, so SaveMap and LoadMap read and replace its nodes. The
            // second diagram exists only to produce different map XML.
            var diagram = new Diagram();
            var map = new ProcessMapEditor.Data.V3.ProcessMap(diagram);
            diagram.Factory.CreateShapeNode(10, 10, 30, 20).Text = "original";
            string original = map.SaveMap();
            var other = new Diagram();
            other.Factory.CreateShapeNode(50, 50, 30, 20).Text = "copied";
            string copied = new ProcessMapEditor.Data.V3.ProcessMap(other).SaveMap();

            // ExecuteCommand runs the command through the diagram so that its undo manager records
            // it. The asserts expect execute to load NewXml and undo to load OriginalXml, both
            // through LoadXmlProc.
            diagram.ExecuteCommand(new CopyMapCommand { OriginalXml = original, NewXml = copied, LoadXmlProc = map.LoadMap });
            Assert.Equal("copied", ((ShapeNode)diagram.Nodes.Single()).Text);

            diagram.UndoManager.Undo();
            Assert.Equal("original", ((ShapeNode)diagram.Nodes.Single()).Text);

            // Redo must load the copied XML again, so the command has to be repeatable after an
            // undo.
            diagram.UndoManager.Redo();
            Assert.Equal("copied", ((ShapeNode)diagram.Nodes.Single()).Text);
        }
    }
}
