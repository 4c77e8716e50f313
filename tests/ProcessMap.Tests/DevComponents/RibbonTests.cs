using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using HtmlRichText;
using Xunit;

namespace ProcessMap.Tests.DevComponents
{
    public class RibbonTests
    {
        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        [Fact]
        public void RibbonItemsAreClickedThroughAndRaiseTheirEvents()
        {
            List<string> events = new List<string>();
            using (Office2007RibbonForm form = new Office2007RibbonForm())
            {
                RibbonControl ribbon = new RibbonControl();
                RibbonPanel homePanel = new RibbonPanel(), formatPanel = new RibbonPanel();
                RibbonTabItem homeTab = new RibbonTabItem { Text = "Home", Panel = homePanel };
                RibbonTabItem formatTab = new RibbonTabItem { Text = "Format", Panel = formatPanel };
                RibbonBar bar = new RibbonBar { Text = "Clipboard" };
                ButtonItem copy = new ButtonItem("copyButton", "Copy");
                ComboBoxItem zoom = new ComboBoxItem();
                ColorPickerDropDown picker = new ColorPickerDropDown { Text = "Fill" };
                bar.Items.AddRange(new BaseItem[] { copy, zoom, picker });
                homePanel.Controls.Add(bar);
                ribbon.Controls.Add(homePanel);
                ribbon.Controls.Add(formatPanel);
                ribbon.Items.AddRange(new BaseItem[] { homeTab, formatTab });
                homeTab.Checked = true;
                form.Controls.Add(ribbon);

                zoom.Items.AddRange(new object[] { new ComboItem { Text = "50%" }, new ComboItem { Text = "100%" } });
                ribbon.SelectedRibbonTabChanged += (s, e) => events.Add("tab " + ribbon.SelectedRibbonTabItem.Text);
                copy.Click += (s, e) => events.Add("click " + ((ButtonItem)s).Name);
                zoom.SelectedIndexChanged += (s, e) => events.Add("zoom " + ((ComboBoxItem)s).SelectedItem);
                picker.PopupOpen += (s, e) => events.Add("open " + ((ColorPickerDropDown)s).SubItems.Contains("sys_CPMoreColors"));
                picker.SelectedColorChanged += (s, e) => events.Add("color " + ((ColorPickerDropDown)s).SelectedColor.Name);
                form.Show();
                Application.DoEvents();

                Assert.True(homePanel.Visible);
                Assert.False(formatPanel.Visible);
                Button formatTabButton = All(ribbon).OfType<Button>().First(b => b.Text == "Format");
                formatTabButton.PerformClick();
                Assert.True(formatPanel.Visible && !homePanel.Visible && formatTab.Checked && !homeTab.Checked);
                All(ribbon).OfType<Button>().First(b => b.Text == "Home").PerformClick();

                All(bar).OfType<Button>().First(b => b.Text == "Copy").PerformClick();
                All(bar).OfType<ComboBox>().Single().SelectedIndex = 1;
                copy.Enabled = false;
                Assert.False(All(bar).OfType<Button>().First(b => b.Text == "Copy").Enabled);

                All(bar).OfType<Button>().First(b => b.Text.StartsWith("Fill")).PerformClick();
                Application.DoEvents();
                ColorItem redItem = picker.SubItems.OfType<ItemContainer>().SelectMany(c => c.SubItems).OfType<ColorItem>().First(c => c.Color == Color.Red);
                ((Button)redItem.View).PerformClick();
                Application.DoEvents();

                Assert.Equal(new[] { "tab Format", "tab Home", "click copyButton", "zoom 100%", "open True", "color Red" }, events);
                Assert.False(picker.IsPopupOpen);
            }
        }

        [Fact]
        public void HtmlRichTextBoxRoundTripsFormattedText()
        {
            using (HtmlRichTextBox box = new HtmlRichTextBox { Font = new Font("Arial", 10) })
            {
                string html = "<p align=\"center\"><font face=\"Arial\" size=\"14\" color=\"#FF0000\"><b>Big &amp; red</b></font>"
                    + "<font face=\"Arial\" size=\"10\" color=\"#000000\"> <i>it</i><u>under</u></font></p>";
                box.AddHTML(html);
                Assert.Equal("Big & red itunder", box.Text);
                box.Select(0, 1);
                Assert.True(box.SelectionFont.Bold);
                Assert.Equal(14f, box.SelectionFont.Size);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), box.SelectionColor.ToArgb());
                Assert.Equal(HorizontalAlignment.Center, box.SelectionAlignment);

                string output = box.GetHTML(true, true, true);
                using (HtmlRichTextBox copy = new HtmlRichTextBox { Font = new Font("Arial", 10) })
                {
                    copy.AddHTML(output);
                    Assert.Equal(box.Text, copy.Text);
                    Assert.Equal(output, copy.GetHTML(true, true, true));
                }
                Assert.Contains("<b>Big &amp; red</b>", output);
                Assert.Contains("<i>it</i>", output);
                Assert.Contains("<u>under</u>", output);
                Assert.StartsWith("<p align=\"center\">", output);
            }
        }
    }
}
