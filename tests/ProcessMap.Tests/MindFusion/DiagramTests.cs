using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MindFusion.Diagramming;
using MindFusion.Diagramming.Commands;
using Xunit;
using SolidBrush = MindFusion.Drawing.SolidBrush;

namespace ProcessMap.Tests.MindFusion
{
    public class DiagramTests
    {
        public class Payload
        {
            public string Url { get; set; }
        }

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Payload));

        private static void WriteTag(object sender, SerializeTagEventArgs e)
        {
            var doc = new XmlDocument();
            using (var text = new StringWriter())
            {
                Serializer.Serialize(text, e.Tag);
                doc.LoadXml(text.ToString());
            }
            e.Element.AppendChild(e.Element.OwnerDocument.ImportNode(doc.DocumentElement, true));
            e.Handled = true;
        }

        private static void ReadTag(object sender, SerializeTagEventArgs e)
        {
            e.Tag = Serializer.Deserialize(new XmlNodeReader(e.Element.FirstChild));
        }

        private static Diagram MakeMap()
        {
            var diagram = new Diagram();
            ShapeNode a = diagram.Factory.CreateShapeNode(10, 10, 40, 20);
            a.Text = "Start";
            a.Tag = new Payload { Url = "http://127.0.0.1/a" };
            a.Brush = new SolidBrush(Color.Red);
            ShapeNode b = diagram.Factory.CreateShapeNode(new RectangleF(80, 10, 30, 30), ArrowHeads.Circle);
            var link = new DiagramLink { Origin = a, Destination = b };
            diagram.Items.Add(link);
            diagram.Factory.CreateGroup(a).AttachProportional(b, 0, 0, 50, 50);
            return diagram;
        }

        [Fact]
        public void SavedDiagramLoadsBackEqual()
        {
            Diagram map = MakeMap();
            map.SerializeTag += WriteTag;
            string xml = map.SaveToString();

            var loaded = new Diagram();
            loaded.DeserializeTag += ReadTag;
            loaded.SerializeTag += WriteTag;
            loaded.LoadFromString(xml);

            Assert.Equal(xml, loaded.SaveToString());
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            Assert.Equal("http://127.0.0.1/a", doc.SelectSingleNode("/Diagram/Nodes/Node/Tag/Payload/Url").InnerText);
            Assert.Equal("http://127.0.0.1/a", ((Payload)loaded.Items[0].Tag).Url);
            Assert.Same(loaded.Items[0], loaded.Links[0].Origin);
            Assert.Equal(1, loaded.Groups[0].AttachedNodes.Count);
        }

        [Fact]
        public void CreateImageShowsTheShapes()
        {
            Diagram map = MakeMap();
            map.Bounds = new RectangleF(0, 0, 120, 50);
            using (var image = (Bitmap)map.CreateImage())
            {
                // The red node spans 10..50 x 10..30 mm; its centre (30, 20) mm is at about (113, 76) px.
                Color inside = image.GetPixel(113, 70);
                Color outside = image.GetPixel(5, 180);
                Assert.Equal(Color.Red.ToArgb(), inside.ToArgb());
                Assert.Equal(Color.White.ToArgb(), outside.ToArgb());
            }
        }

        [Fact]
        public void ChangeIsUndoneAndRedone()
        {
            Diagram map = MakeMap();
            var node = (ShapeNode)map.Items[0];
            var change = new ChangeItemCmd(node, "Move");
            node.Move(60, 40);
            change.Execute();
            Assert.Same(change, map.UndoManager.History.NextUndo);

            map.UndoManager.Undo();
            Assert.Equal(new RectangleF(10, 10, 40, 20), node.Bounds);
            // The attached node follows its group's main node back.
            Assert.Equal(new RectangleF(10, 10, 20, 10), ((DiagramNode)map.Items[1]).Bounds);

            map.UndoManager.Redo();
            Assert.Equal(new RectangleF(60, 40, 40, 20), node.Bounds);
        }
    }
}
