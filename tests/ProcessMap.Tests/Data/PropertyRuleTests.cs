/*
 * Parses a property rule condition with mixed-case operators, a quoted name and parentheses, and
 * checks that its text is kept as written. The condition is evaluated against the item made
 * current by Context<ProcessItem>. For a matching item, ApplyEffects colours the node's background
 * yellow and removes the item's links.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Beldavia;
using MindFusion.Diagramming;
using ProcessMapEditor.Data.Property;
using ProcessMapEditor.Data.V3;
using Xunit;

namespace ProcessMap.Tests.Data
{
	public class PropertyRuleTests
	{
		/// <summary>
		/// Builds an item with one link whose property set has each given name set to true.
		/// </summary>
		private static ProcessItem ItemWithLinkProperties(params string[] properties)
		{
			var item = new ProcessItem();
			var link = new ProcessItemLink { Url = "http://127.0.0.1/a" };
			foreach (string p in properties)
				link.PropertySet[p] = true;
			item.Links.Add(link);
			return item;
		}

		[Fact]
		public void RuleIsParsedEvaluatedAndApplied()
		{
			var rule = new PropertyRule
			{
				Name = "Reviewed",
				Condition = PropertyCondition.Parse("Approved AND NOT (Draft or \"Under review\")"),
				Effects = new List<PropertyEffect>
				{
					new ColorPropertyEffect(ColorPropertyEffect.Locations.Background, Color.Yellow),
					new HideLinkEffect(true)
				}
			};
			Assert.Equal("Approved AND NOT (Draft or \"Under review\")", rule.Condition.ToString());

			using (var diagram = new Diagram())
			{
				ShapeNode node = diagram.Factory.CreateShapeNode(0, 0, 10, 10);
				ProcessItem item = ItemWithLinkProperties("Approved");
				node.Tag = item;
				// Evaluate takes no item: it reads the one made current by this scope, which ends
				// at the closing brace.
				using (new Context<ProcessItem>(item))
				{
					Assert.True(rule.Condition.Evaluate());
					rule.ApplyEffects(node);
				}
				Assert.Equal(Color.Yellow, ((global::MindFusion.Drawing.SolidBrush)node.Brush).Color);
				Assert.Empty(item.Links);
			}

			// "Under review" makes the parenthesised or true, so the NOT fails although Approved
			// holds.
			using (new Context<ProcessItem>(ItemWithLinkProperties("Approved", "Under review")))
			{
				Assert.False(rule.Condition.Evaluate());
			}
			// Without a current item nothing holds.
			Assert.False(rule.Condition.Evaluate());
		}
	}
}
