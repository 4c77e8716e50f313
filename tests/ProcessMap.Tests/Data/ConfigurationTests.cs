/*
 * Saves an editor configuration to a temporary XML file and loads it back. The configuration sets
 * templates, grid, menu, arrow heads, link crossing, a link property and a property rule. The test
 * checks that each value survives, including the rule's condition text and the type and settings
 * of each of its three effects.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MindFusion.Diagramming;
using ProcessMapEditor.Data.Configuration;
using ProcessMapEditor.Data.Property;
using Xunit;

namespace ProcessMap.Tests.Data
{
	public class ConfigurationTests
	{
		[Fact]
		public void ConfigurationRoundTripsThroughXmlFile()
		{
			var config = new EditorConfiguration
			{
				SelectedTemplates = new[] { 3, -1, 1 },
				GridMode = GridMode.Hidden,
				MenuAlwaysShow = true,
				ArrowHeads = new[] { "Arrow" },
				LinkCrossing = LinkCrossings.Arcs
			};
			config.LinkProperties.Add("Approved");
			config.PropertyRules.Add(new PropertyRule
			{
				Name = "Approved",
				Condition = PropertyCondition.Parse("Approved and not Draft"),
				Effects = new List<PropertyEffect>
				{
					new ColorPropertyEffect(ColorPropertyEffect.Locations.Border, Color.Red),
					new ShadowPropertyEffect(true),
					new HideLinkEffect(true)
				}
			});
			// GetTempFileName creates an empty file; the finally block deletes it whether or not
			// an assertion fails.
			string path = Path.GetTempFileName();
			try
			{
				config.SaveToXmlFile(path);
				EditorConfiguration loaded = EditorConfiguration.GetFromXmlFile(path);

				// Order and the negative entry are kept as given.
				Assert.Equal(new[] { 3, -1, 1 }, loaded.SelectedTemplates);
				Assert.Equal(GridMode.Hidden, loaded.GridMode);
				Assert.True(loaded.MenuAlwaysShow);
				Assert.Equal(LinkCrossings.Arcs, loaded.LinkCrossing);
				Assert.Equal(new[] { "Approved" }, loaded.LinkProperties);
				// ShapeColors is never set here, so this compares the default colours as written
				// and read back.
				Assert.Equal(config.ShapeColors, loaded.ShapeColors);
				PropertyRule rule = Assert.Single(loaded.PropertyRules);
				Assert.Equal("Approved and not Draft", rule.Condition.ToString());
				var color = Assert.IsType<ColorPropertyEffect>(rule.Effects[0]);
				Assert.Equal(ColorPropertyEffect.Locations.Border, color.Location);
				// Colours are compared by ARGB value, since a colour read from a file does not
				// equal the named Color.Red under Color's equality.
				Assert.Equal(Color.Red.ToArgb(), color.Color.ToArgb());
				Assert.True(Assert.IsType<ShadowPropertyEffect>(rule.Effects[1]).Enabled);
				Assert.True(Assert.IsType<HideLinkEffect>(rule.Effects[2]).Enabled);
				// The string "Arrow" stored in ArrowHeads comes back from GetAllowedArrowHeads as
				// the matching enum value.
				Assert.Equal(new[] { ArrowHeads.Arrow }, loaded.GetAllowedArrowHeads());
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
