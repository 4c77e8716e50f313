/*
 * Drives the admin tool's WinForms screens in-process and checks what they show and what they hand
 * back. One test starts a fake process map service with a known configuration and points the
 * client at its launch URL. The controller then fills the view, the test edits two controls,
 * clicks save and reads the configuration the server was sent. The other two tests open the
 * property rule dialog directly, fill its text boxes and press OK, then read the message box it
 * raises or the rule it builds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProcessMap.Admin;
using ProcessMap.Admin.Controls;
using ProcessMap.Client;
using ProcessMapEditor.Data;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.Property;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Admin
{
	public class AdminTests
	{
		private static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches every level below parent; Single throws on zero or several matches, so a
			// renamed or duplicated control name fails the test here.
			return (T)parent.Controls.Find(name, true).Single();
		}

		[Fact]
		public void ViewShowsTheServersConfigurationAndSaveSendsTheEditsBack()
		{
			// The server below offers templates 1 and 2, so id 2 ("Activity") shows as selected
			// and 1 ("Start") as not selected. The -1 matches no template, and the save is
			// expected to drop it, leaving { 2 }.
			var config = new EditorConfiguration
			{
				SelectedTemplates = new[] { 2, -1 },
				SelectedLines = new[] { "Polyline", "Bezier" },
				DefaultLineType = "Bezier",
				Fonts = new[] { "Verdana" },
				GridSize = 8,
				LinkProperties = { "Approved" },
				PropertyRules = { new PropertyRule { Name = "approved", Condition = PropertyCondition.Parse("Approved"), Effects = new List<PropertyEffect> { new ShadowPropertyEffect(true) } } }
			};
			using (var server = new FakeProcessMapService(config))
			{
				server.Templates.Add(new ProcessMapItemTemplate { Id = 1, Name = "Start" });
				server.Templates.Add(new ProcessMapItemTemplate { Id = 2, Name = "Activity" });
				server.Fonts = new[] { "Arial", "Verdana" };
				server.Languages = new[] { "en", "sv" };
				// As Program.Main starts the client from the launch url.
				ClientApplication.Initialize(new[] { server.LaunchUrl });
				DataFactory.Instance.Credentials = null;
				var model = new AdminModel();
				using (var view = new AdminView(model))
				{
					// The controller is not kept in a variable; the test relies on its
					// construction alone to fill the view from the model.
					new AdminController(view, model);

					var templates = Find<SelectUnselectControl>(view, "Templates");
					Assert.Equal(new[] { "Activity" }, templates.SelectedListView.Items.Cast<ListViewItem>().Select(i => i.Text));
					Assert.Equal(new[] { "Start" }, templates.NotSelectedListView.Items.Cast<ListViewItem>().Select(i => i.Text));
					Assert.Equal("Bezier", Find<SelectUnselectControl>(view, "Lines").DefaultItem.ImageKey);
					Assert.Equal(new[] { "Arial" }, Find<SelectUnselectControl>(view, "Fonts").NotSelectedListView.Items.Cast<ListViewItem>().Select(i => i.Text));
					Assert.Equal(8, Find<NumericUpDown>(view, "GridSize").Value);

					Find<NumericUpDown>(view, "GridSize").Value = 12;
					Find<CheckBox>(view, "MenuAlwaysShow").Checked = true;
					// Showing the view first makes the Visible check below prove that SaveAndClose
					// closed it.
					view.Show();
					Find<Button>(view, "SaveAndClose").PerformClick();
					Assert.False(view.Visible);
				}
				// Read after the view is disposed: the save must already have reached the server
				// during the click.
				EditorConfiguration saved = server.Saved;
				Assert.Equal(new[] { 2 }, saved.SelectedTemplates);
				Assert.Equal(new[] { "Polyline", "Bezier" }, saved.SelectedLines);
				Assert.Equal("Bezier", saved.DefaultLineType);
				Assert.Equal(new[] { "Verdana" }, saved.Fonts);
				Assert.Equal(12, saved.GridSize);
				Assert.True(saved.MenuAlwaysShow);
				Assert.Equal(new[] { "Approved" }, saved.LinkProperties);
				Assert.Equal("Approved", saved.PropertyRules.Single().Condition.ToString());
				Assert.IsType<ShadowPropertyEffect>(saved.PropertyRules.Single().Effects.Single());
			}
		}

		/// <summary>
		/// Clicks OK on the rule dialog and returns the text of the message box it shows, closing that box.
		/// </summary>
		private static string ClickOkAndReadMessage(PropertyRulesDialog dialog)
		{
			string message = null;
			// PerformClick blocks while the message box is modal, but the box runs a message loop,
			// so this WinForms timer still ticks on the UI thread and can find and close it.
			var timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// Any visible open form other than the dialog counts as the message box.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Visible);
				if (box == null)
					return;
				timer.Stop();
				// The text is taken from the first non-null private string field of the box whose
				// value differs from its caption.
				message = box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
					.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).FirstOrDefault(s => s != null && s != box.Text);
				box.Close();
			};
			timer.Start();
			Find<Button>(dialog, "OKButton").PerformClick();
			// Reached only after the box is closed and the click returns, so the timer is no
			// longer needed.
			timer.Dispose();
			return message;
		}

		[Fact]
		public void RuleDialogRefusesAMissingNameAndABadCondition()
		{
			using (var dialog = new PropertyRulesDialog())
			{
				dialog.Show();
				Find<TextBox>(dialog, "ConditionTextBox").Text = "Approved";
				Assert.Equal("Enter a name.", ClickOkAndReadMessage(dialog));

				Find<TextBox>(dialog, "NameTextBox").Text = "approved";
				Find<TextBox>(dialog, "ConditionTextBox").Text = "Approved and (Draft";
				Assert.Equal("A ')' is missing in the condition.", ClickOkAndReadMessage(dialog));

				// An empty condition gets a different message from an unbalanced one; after all
				// three refusals the dialog's result is still None.
				Find<TextBox>(dialog, "ConditionTextBox").Text = "";
				Assert.Equal("The condition is not valid.", ClickOkAndReadMessage(dialog));
				Assert.Equal(DialogResult.None, dialog.DialogResult);

				Find<TextBox>(dialog, "ConditionTextBox").Text = "Approved and (Draft)";
				Find<Button>(dialog, "OKButton").PerformClick();
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				Assert.Equal("Approved and (Draft)", dialog.Rule.Condition.ToString());
			}
		}

		[Fact]
		public void RuleDialogKeepsNamedAndUnnamedColoursOfAnEditedRule()
		{
			// Colours are compared by ToArgb, because Color equality also weighs whether a colour
			// is named, and Color.Red is named while this one is not.
			Color unnamed = Color.FromArgb(128, 200, 100, 50);
			var rule = new PropertyRule
			{
				Name = "approved",
				Condition = PropertyCondition.Parse("Approved"),
				Effects = new List<PropertyEffect>
				{
					new ColorPropertyEffect(ColorPropertyEffect.Locations.Background, unnamed),
					new ColorPropertyEffect(ColorPropertyEffect.Locations.Border, Color.Red)
				}
			};
			using (var dialog = new PropertyRulesDialog(rule))
			{
				dialog.Show();
				Find<Button>(dialog, "OKButton").PerformClick();
				var colors = dialog.Rule.Effects.OfType<ColorPropertyEffect>().ToDictionary(e => e.Location, e => e.Color.ToArgb());
				Assert.Equal(unnamed.ToArgb(), colors[ColorPropertyEffect.Locations.Background]);
				Assert.Equal(Color.Red.ToArgb(), colors[ColorPropertyEffect.Locations.Border]);
			}
		}
	}
}
