using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Beldavia;
using Beldavia.Collections.Generic;
using Beldavia.Drawing;
using Beldavia.License;
using Beldavia.Windows.Forms.Mvc;
using Xunit;

// Not "ProcessMap.Tests.Beldavia": that namespace would hide the Beldavia root namespace from
// every other test written as "Beldavia.X" inside ProcessMap.Tests.
namespace ProcessMap.Tests.BeldaviaLib
{
    public class ImageUtilTests
    {
        [Fact]
        public void ParseColorReadsPaletteNotationsAndArgbKeys()
        {
            Assert.Equal(Color.FromArgb(255, 0, 0, 0).ToArgb(), ImageUtil.ParseColor("RGB(0,0,0)").ToArgb());
            Assert.Equal(Color.Red.ToArgb(), ImageUtil.ParseColor("red").ToArgb());
            Assert.Equal(Color.FromArgb(255, 0x12, 0x34, 0x56).ToArgb(), ImageUtil.ParseColor("#123456").ToArgb());
            Color halfBlue = Color.FromArgb(128, 10, 20, 200);
            Assert.Equal(halfBlue.ToArgb(), ImageUtil.ParseColor(ImageUtil.ColorToArgbString(halfBlue)).ToArgb());
        }

        [Fact]
        public void TransparentPaletteEntriesHaveNoAlpha()
        {
            Assert.Equal(0, ImageUtil.ParseColor("Transparent").A);
            Assert.Equal(0, ImageUtil.ParseColor("rgba(1,2,3,0)").A);
        }

        [Fact]
        public void ResizeKeepsProportionsInsideTheBoxAndDerivesAMissingSide()
        {
            using (var src = new Bitmap(200, 100))
            {
                using (Image fitted = ImageUtil.ResizeImage(src, 50, 50, true))
                {
                    Assert.Equal(new Size(50, 25), fitted.Size);
                }
                using (Image heightOnly = ImageUtil.ResizeImage(src, 0, 40, false))
                {
                    Assert.Equal(new Size(80, 40), heightOnly.Size);
                }
                using (Image stretched = ImageUtil.ResizeImage(src, 50, 50, false))
                {
                    Assert.Equal(new Size(50, 50), stretched.Size);
                }
            }
        }
    }

    public class MvcControllerTests
    {
        public class TestModel : IModel
        {
        }

        public class TestView : IView
        {
            public event EventHandler Save;

            public void RaiseSave()
            {
                Save(this, EventArgs.Empty);
            }
        }

        public class TestController : Controller<IView, TestModel>
        {
            public int Saved;

            public TestController(TestView view, TestModel model, string actionName) : base(model)
            {
                RegisterAction(view, actionName, () => Saved++);
            }

            protected override void OnPropertyEvent(object source, PropertyEventArgs args)
            {
            }
        }

        [Fact]
        public void ViewActionRunsTheRegisteredControllerAction()
        {
            var view = new TestView();
            var controller = new TestController(view, new TestModel(), "Save");
            Assert.Equal(0, controller.Saved);
            view.RaiseSave();
            Assert.Equal(1, controller.Saved);
        }

        [Fact]
        public void RegisteringAnActionTheViewDoesNotHaveFails()
        {
            Assert.Throws<ArgumentException>(() => new TestController(new TestView(), new TestModel(), "Close"));
        }
    }

    public class LicenseTests
    {
        [Fact]
        public void NoLicenseValidatesEvenWithALicenseFilePresent()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "beldaviaLicense.config");
            File.WriteAllText(file, "<license/>");
            try
            {
                Assert.Throws<LicenseException>(() => LicenseRuntime.ValidateLicense(null));
                Assert.Throws<LicenseException>(() => LicenseRuntime.GetLicenseData(null));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    public class CoreTests
    {
        [Fact]
        public void NestedContextRestoresTheOuterValue()
        {
            using (new Context<string>("outer"))
            {
                using (new Context<string>("inner"))
                {
                    Assert.Equal("inner", Context<string>.Current);
                }
                Assert.Equal("outer", Context<string>.Current);
            }
            Assert.Null(Context<string>.Current);
        }

        [Fact]
        public void DictionaryRoundTripsThroughXmlSerializer()
        {
            var info = new XmlSerializableDictionary<string, string> { { "Type", "image/png" }, { "Created", "1.1.2020 <x>" } };
            var serializer = new XmlSerializer(typeof(XmlSerializableDictionary<string, string>));
            var writer = new StringWriter();
            serializer.Serialize(writer, info);
            var back = (XmlSerializableDictionary<string, string>)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(info, back);
        }

        [Fact]
        public void UniqueListKeepsEachValueOnce()
        {
            var filter = new UniqueList<string> { "Owner", "Owner", "Status" };
            Assert.Equal(new[] { "Owner", "Status" }, filter);
        }
    }
}
