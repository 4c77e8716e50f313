using System;
using System.IO;
using EPiServer;
using EPiServer.Core;
using EPiServer.Scheduler;
using Se.Beldavia.EPiServer.Data;
using Xunit;

namespace ProcessMap.Tests.EPiServer
{
    /// <summary>The jobs of the 4/5-era helpers (Se.Beldavia.EPiServer.Data), run against the CMS stand-in.</summary>
    [Collection("EPiServer")]
    public class EPiServerDataTests
    {
        [Fact]
        public void EPiUtil_reads_the_cms_version_from_the_sites_bin_folder()
        {
            // A fresh folder with a bin subfolder stands for a site's web root; the unique name
            // keeps runs apart, and finally removes it with its contents.
            string webRoot = Path.Combine(Path.GetTempPath(), "epi-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(webRoot, "bin"));
            try
            {
                // The DataFactory assembly is copied in as EPiServer.dll, so the version asserted
                // is that assembly's version.
                File.Copy(typeof(DataFactory).Assembly.Location, Path.Combine(webRoot, "bin", "EPiServer.dll"));
                Assert.Equal("7.5.0.0", new EPiUtil(webRoot).EPiVersion);
            }
            finally
            {
                Directory.Delete(webRoot, true);
            }
        }

        [Fact]
        public void EPiUtil_gives_the_short_code_of_a_schedule_unit()
        {
            Assert.Equal("mi", EPiUtil.GetShortScheduleDatePart(ScheduledDatePartEnum.Minute));
            Assert.Equal("mm", EPiUtil.GetShortScheduleDatePart(ScheduledDatePartEnum.Month));
            // An unknown enum value gives an empty string, not an exception.
            Assert.Equal("", EPiUtil.GetShortScheduleDatePart((ScheduledDatePartEnum)99));
        }

        [Fact]
        public void EPiPageData_loads_a_page_with_its_translated_version_status()
        {
            string file = Path.GetTempFileName();
            // Page 5 is nested under pages 2 and 1 in language en with page type 3, whose template
            // path starts the expected link url; the checkedin localization text is the translated
            // status expected below.
            File.WriteAllText(file,
                "<episerver startPage='2'>" +
                "<language id='en' name='English'/>" +
                "<pageType id='3' name='Standard' template='/Templates/Page.aspx'/>" +
                "<localization culture='en'><versionstatus><checkedin>Ready to publish</checkedin></versionstatus></localization>" +
                "<page id='1' type='3' name='Root' lang='en'><page id='2' type='3' name='Start' lang='en'>" +
                "<page id='5' type='3' name='Processes' lang='en' status='CheckedIn'/></page></page></episerver>");
            DataFactory previous = DataFactory.Instance;
            try
            {
                DataFactory.Instance = new DataFactory();
                DataFactory.Instance.Load(file);

                EPiPageData page = new EPiPageData(5, 12);

                Assert.Equal(5, page.PageId);
                Assert.Equal("Processes", page.PageName);
                Assert.Equal("/Templates/Page.aspx?id=5&epslanguage=en", page.PageLinkUrl);
                Assert.Equal(VersionStatus.CheckedIn, page.VersionStatus);
                Assert.Equal("Ready to publish", page.VersionStatusTranslatedName);
                // Page 6 is not in the file, so the constructor throws the not-found exception.
                Assert.Throws<ContentNotFoundException>(() => new EPiPageData(6, 0));
            }
            finally
            {
                DataFactory.Instance = previous;
                File.Delete(file);
            }
        }

        [Fact]
        public void EPiPageData_without_a_work_status_property_counts_as_status_zero()
        {
            // A PageData built in code has no work status property, which reads as status 0.
            Assert.Equal((VersionStatus)0, new EPiPageData(new PageData { PageName = "Loose" }).VersionStatus);
        }
    }
}
