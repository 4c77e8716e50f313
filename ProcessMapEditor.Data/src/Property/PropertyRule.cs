using System.Collections.Generic;
using MindFusion.Diagramming;

namespace ProcessMapEditor.Data.Property
{
	/// <summary>
	/// A named rule: when its condition holds for a symbol, its effects restyle the symbol in the viewer.
	/// </summary>
	public class PropertyRule
	{
		/// <summary>The rule's name, unique within the configuration.</summary>
		public string Name { get; set; }

		public PropertyCondition Condition { get; set; }

		public List<PropertyEffect> Effects { get; set; }

		/// <summary>Applies every effect of the rule to the node, in order.</summary>
		public void ApplyEffects(ShapeNode node)
		{
			if (Effects == null)
				return;
			foreach (PropertyEffect effect in Effects)
			{
				effect.Apply(node);
			}
		}
	}
}
