using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using ProcessMap.Client;
using ProcessMap3;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Editor
{
    public class EditorModelTests
    {
        [Fact]
        public void EveryUiStateRaisesItsChangeEvent()
        {
            var model = new ProcessMapEditorModel();
            var pairs = typeof(ProcessMapEditorModel).GetEvents()
                .Select(e => new { Event = e, Property = typeof(ProcessMapEditorModel).GetProperty(e.Name.Substring(0, e.Name.Length - "Changed".Length)) })
                .ToList();
            Assert.Equal(23, pairs.Count);
            foreach (var pair in pairs)
            {
                int raised = 0;
                pair.Event.AddEventHandler(model, new EventHandler((s, e) => raised++));
                pair.Property.SetValue(model, OtherValue(pair.Property.PropertyType, pair.Property.GetValue(model)));
                Assert.True(raised == 1, pair.Event.Name);
            }

            model.DiagramZoomFactor = 500;
            Assert.Equal(200, model.DiagramZoomFactor);
        }

        private static object OtherValue(Type type, object current)
        {
            if (type == typeof(bool)) return !(bool)current;
            if (type == typeof(int)) return (int)current + 3;
            if (type == typeof(string)) return "changed";
            if (type == typeof(Behavior)) return Behavior.DrawShapes;
            if (type == typeof(Cursor)) return Cursors.Cross;
            if (type == typeof(GridStyle)) return GridStyle.Lines;
            if (type == typeof(LinkStyle?)) return LinkStyle.Bezier;
            return ArrowHeads.Triangle;
        }
    }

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
            _view = (Form)Activator.CreateInstance(typeof(ProcessMapEditorView), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { true }, null);
            Assert.True((bool)Invoke("Init"));
        }

        private ProcessMapEditorController Controller
        {
            get { return ((ProcessMapEditorView)_view).Controller; }
        }

        private object Invoke(string method, params object[] args)
        {
            return typeof(ProcessMapEditorView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_view, args);
        }

        public void Dispose()
        {
            DataFactory.Instance.DataService = null;
            _view.Dispose();
        }

        [Fact]
        public void StartWithoutServerShowsTheModelsDiagramAndFollowsItsZoom()
        {
            var diagramView = (DiagramView)typeof(ProcessMapEditorView).GetField("diagramView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_view);
            Assert.Same(Controller.Model.Diagram, diagramView.Diagram);

            Controller.Model.DiagramZoomFactor = 150;

            Assert.Equal(150f, diagramView.ZoomFactor);
        }

        [Fact]
        public void SaveSendsTheMapAndTakesTheNameTheServerStoredItUnder()
        {
            using (var server = new FakeMapService("stored.xml"))
            {
                DataFactory.Instance.DataService = new ProcessMapServiceClient(server.Url);
                Controller.Model.FileName = "new map";
                Diagram diagram = Controller.Model.Diagram;
                ShapeNode first = diagram.Factory.CreateShapeNode(10, 10, 30, 20);
                ShapeNode second = diagram.Factory.CreateShapeNode(80, 10, 30, 20);
                first.Tag = new ProcessItem();
                second.Tag = new ProcessItem();
                var link = new DiagramLink { Origin = first, Destination = second };
                link.ControlPoints.Add(new System.Drawing.PointF(40, 20));
                link.ControlPoints.Add(new System.Drawing.PointF(80, 20));
                diagram.Items.Add(link);
                Controller.Model.AppModified = true;

                Assert.True((bool)Invoke("SaveDiagram", true));

                Assert.Equal("new map", server.Identifier);
                XDocument map = XDocument.Parse(server.Xml);
                Assert.Equal(2, map.Descendants("Node").Count());
                Assert.Single(map.Descendants("Link"));
                Assert.Equal("stored.xml", Controller.Model.FileName);
                Assert.False(Controller.Model.AppModified);
                Assert.False(Controller.CheckIfModified(Controller.LastCommand));
            }
        }

        [Fact]
        public void ARefusedSaveReturnsFalseAndKeepsTheMapName()
        {
            using (var server = new FakeMapService(null))
            {
                DataFactory.Instance.DataService = new ProcessMapServiceClient(server.Url);
                Controller.Model.FileName = "map.xml";
                Controller.Model.Diagram.Factory.CreateShapeNode(10, 10, 30, 20).Tag = new ProcessItem();

                Assert.False((bool)Invoke("SaveDiagram", true));

                Assert.Equal("map.xml", Controller.Model.FileName);
            }
        }

        /// <summary>
        /// Answers one SaveProcessMap call as the server's web service does: with the stored
        /// name, or (null name) with the fault of a too large request.
        /// </summary>
        private sealed class FakeMapService : IDisposable
        {
            private const string Ns = "http://beldavia.se/ProcessMap/v3/ProcessMapService/";
            private readonly HttpListener _listener = new HttpListener();
            private readonly Thread _thread;

            public FakeMapService(string storedName)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/ProcessMap/ProcessMapService.asmx";
                _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                _listener.Start();
                _thread = new Thread(() => Answer(storedName)) { IsBackground = true };
                _thread.Start();
            }

            public string Url { get; private set; }
            public string Identifier { get; private set; }
            public string Xml { get; private set; }

            private void Answer(string storedName)
            {
                HttpListenerContext context = _listener.GetContext();
                XDocument request = XDocument.Load(context.Request.InputStream);
                Identifier = (string)request.Descendants(XName.Get("identifier", Ns)).Single();
                Xml = (string)request.Descendants(XName.Get("xmlDefinition", Ns)).Single();
                string body = storedName != null
                    ? "<SaveProcessMapResponse xmlns=\"" + Ns + "\"><SaveProcessMapResult>" + storedName + "</SaveProcessMapResult></SaveProcessMapResponse>"
                    : "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Maximum request length exceeded.</faultstring></soap:Fault>";
                byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + body + "</soap:Body></soap:Envelope>");
                context.Response.StatusCode = storedName != null ? 200 : 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }
    }
}
