using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Beldavia;
using ProcessMapEditor.Data.V3;

namespace ProcessMapEditor.Data.Property
{
	/// <summary>
	/// The condition of a property rule, written as text over link property names, e.g.
	/// <c>Approved and not (Draft or "Under review")</c>. A name holds for a symbol when one of its
	/// links is flagged with that property. The words and, or, not and the parentheses are read
	/// in any letter case; a name with spaces, parentheses or quotes is written in double quotes,
	/// with "" for a quote inside. Stored as its text.
	/// </summary>
	public class PropertyCondition
	{
		private Func<ProcessItem, bool> _test;

		/// <summary>The condition as written.</summary>
		[XmlText]
		public string Text { get; set; }

		/// <summary>
		/// Reads a condition. Empty text gives null; text that is not a valid condition throws a
		/// FormatException whose message says what is wrong.
		/// </summary>
		public static PropertyCondition Parse(string text)
		{
			if (text == null || text.Trim().Length == 0)
				return null;
			var condition = new PropertyCondition { Text = text.Trim() };
			condition.Compile();
			return condition;
		}

		/// <summary>
		/// Whether the condition holds for the current ProcessItem (the ambient Context&lt;ProcessItem&gt;).
		/// </summary>
		public bool Evaluate()
		{
			ProcessItem item = Context<ProcessItem>.Current;
			if (item == null)
				return false;
			if (_test == null)
				Compile();
			return _test(item);
		}

		public override string ToString()
		{
			return Text;
		}

		private void Compile()
		{
			var parser = new Parser(Tokenize(Text ?? ""));
			_test = parser.ParseOr();
			if (parser.Position < parser.Tokens.Count)
				throw new FormatException(string.Format("Unexpected '{0}' in the condition.", parser.Tokens[parser.Position]));
		}

		private static bool HasProperty(ProcessItem item, string name)
		{
			return item.Links != null && item.Links.Any(link => link.PropertySet[name]);
		}

		/// <summary>Splits the text into "(", ")", words and quoted names (kept with their leading quote).</summary>
		private static List<string> Tokenize(string text)
		{
			var tokens = new List<string>();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (char.IsWhiteSpace(c))
				{
					i++;
				}
				else if (c == '(' || c == ')')
				{
					tokens.Add(c.ToString());
					i++;
				}
				else if (c == '"')
				{
					var sb = new StringBuilder("\"");
					i++;
					while (true)
					{
						if (i >= text.Length)
							throw new FormatException("A quoted name in the condition is not closed.");
						if (text[i] == '"')
						{
							if (i + 1 < text.Length && text[i + 1] == '"')
							{
								sb.Append('"');
								i += 2;
								continue;
							}
							i++;
							break;
						}
						sb.Append(text[i++]);
					}
					tokens.Add(sb.ToString());
				}
				else
				{
					int start = i;
					while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '(' && text[i] != ')' && text[i] != '"')
						i++;
					tokens.Add(text.Substring(start, i - start));
				}
			}
			return tokens;
		}

		private class Parser
		{
			public readonly List<string> Tokens;
			public int Position;

			public Parser(List<string> tokens)
			{
				Tokens = tokens;
			}

			private bool Accept(string word)
			{
				if (Position < Tokens.Count && string.Equals(Tokens[Position], word, StringComparison.OrdinalIgnoreCase))
				{
					Position++;
					return true;
				}
				return false;
			}

			public Func<ProcessItem, bool> ParseOr()
			{
				var left = ParseAnd();
				while (Accept("or"))
				{
					var a = left;
					var b = ParseAnd();
					left = item => a(item) || b(item);
				}
				return left;
			}

			private Func<ProcessItem, bool> ParseAnd()
			{
				var left = ParseNot();
				while (Accept("and"))
				{
					var a = left;
					var b = ParseNot();
					left = item => a(item) && b(item);
				}
				return left;
			}

			private Func<ProcessItem, bool> ParseNot()
			{
				if (Accept("not"))
				{
					var inner = ParseNot();
					return item => !inner(item);
				}
				if (Accept("("))
				{
					var inner = ParseOr();
					if (!Accept(")"))
						throw new FormatException("A ')' is missing in the condition.");
					return inner;
				}
				if (Position >= Tokens.Count)
					throw new FormatException("The condition ends where a property name is expected.");
				string token = Tokens[Position];
				if (token == ")" || string.Equals(token, "and", StringComparison.OrdinalIgnoreCase) || string.Equals(token, "or", StringComparison.OrdinalIgnoreCase))
					throw new FormatException(string.Format("A property name is expected before '{0}' in the condition.", token));
				Position++;
				string name = token.StartsWith("\"") ? token.Substring(1) : token;
				return item => HasProperty(item, name);
			}
		}
	}
}
