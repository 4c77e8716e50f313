// Stand-in for the HtmlRichTextBox control (namespace HtmlRichText) used by the editor's in-place text editor,
// written from the editor's calls: a RichTextBox that reads and writes its text as simple HTML
// (<p align>, <font face size color>, <b>, <i>, <u>, <br>).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace HtmlRichText
{
    public class HtmlRichTextBox : RichTextBox
    {
        private static readonly Regex Token = new Regex(@"<(/?)(\w+)([^<>]*)>|[^<]+|<", RegexOptions.Compiled);
        private readonly StringBuilder pending = new StringBuilder();
        private readonly List<Tuple<int, int, Font, Color, HorizontalAlignment>> runs = new List<Tuple<int, int, Font, Color, HorizontalAlignment>>();
        private static readonly Regex Attribute = new Regex(@"(\w+)\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.Compiled);

        /// <summary>Appends the given HTML as formatted text.</summary>
        public void AddHTML(string html)
        {
            pending.Clear();
            runs.Clear();
            int bold = 0, italic = 0, underline = 0;
            Stack<Tuple<string, float, Color>> fonts = new Stack<Tuple<string, float, Color>>();
            fonts.Push(Tuple.Create(Font.Name, Font.Size, ForeColor));
            HorizontalAlignment align = HorizontalAlignment.Left;
            foreach (Match m in Token.Matches(html ?? ""))
            {
                if (!m.Groups[2].Success)
                {
                    FontStyle style = (bold > 0 ? FontStyle.Bold : 0) | (italic > 0 ? FontStyle.Italic : 0) | (underline > 0 ? FontStyle.Underline : 0);
                    Tuple<string, float, Color> font = fonts.Peek();
                    Append(WebUtility.HtmlDecode(m.Value), new Font(font.Item1, font.Item2, style), font.Item3, align);
                    continue;
                }
                bool closing = m.Groups[1].Value == "/";
                int step = closing ? -1 : 1;
                Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (Match a in Attribute.Matches(m.Groups[3].Value))
                    attributes[a.Groups[1].Value] = WebUtility.HtmlDecode(a.Groups[2].Value.Trim('"', '\''));
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "b":
                    case "strong":
                        bold = Math.Max(0, bold + step);
                        break;
                    case "i":
                    case "em":
                        italic = Math.Max(0, italic + step);
                        break;
                    case "u":
                        underline = Math.Max(0, underline + step);
                        break;
                    case "br":
                        Append("\n", Font, ForeColor, align);
                        break;
                    case "p":
                        if (closing)
                            break;
                        if ((TextLength > 0 || pending.Length > 0) && !(Text + pending).EndsWith("\n"))
                            Append("\n", Font, ForeColor, align);
                        string value;
                        align = attributes.TryGetValue("align", out value) && value.ToLowerInvariant() == "center" ? HorizontalAlignment.Center
                            : value != null && value.ToLowerInvariant() == "right" ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                        break;
                    case "font":
                        if (closing)
                        {
                            if (fonts.Count > 1)
                                fonts.Pop();
                            break;
                        }
                        Tuple<string, float, Color> current = fonts.Peek();
                        string face, size, color;
                        float points;
                        fonts.Push(Tuple.Create(
                            attributes.TryGetValue("face", out face) ? face : current.Item1,
                            attributes.TryGetValue("size", out size) && float.TryParse(size, NumberStyles.Float, CultureInfo.InvariantCulture, out points) ? points : current.Item2,
                            attributes.TryGetValue("color", out color) ? ColorTranslator.FromHtml(color) : current.Item3));
                        break;
                }
            }
            Flush();
        }

        private void Append(string text, Font font, Color color, HorizontalAlignment align)
        {
            runs.Add(Tuple.Create(pending.Length, text.Length, font, color, align));
            pending.Append(text);
        }

        /// <summary>Adds the collected runs. A trailing mark keeps the last run from being the text's end while it
        /// is formatted (a single last character would otherwise keep the format before it), and is removed after.</summary>
        private void Flush()
        {
            int start = TextLength;
            AppendText(pending + "\u0001");
            foreach (Tuple<int, int, Font, Color, HorizontalAlignment> run in runs)
            {
                Select(start + run.Item1, run.Item2);
                SelectionFont = run.Item3;
                SelectionColor = run.Item4;
                SelectionAlignment = run.Item5;
            }
            Select(TextLength - 1, 1);
            SelectedText = "";
            Select(TextLength, 0);
            runs.Clear();
            pending.Clear();
        }

        /// <summary>
        /// The text as HTML: each line a paragraph (with its alignment when paragraphs is set), each run of equal
        /// formatting in a font tag (face and size when fonts is set, colour when colors is set) and b/i/u tags.
        /// </summary>
        public string GetHTML(bool fonts, bool colors, bool paragraphs)
        {
            int selectionStart = SelectionStart, selectionLength = SelectionLength;
            StringBuilder html = new StringBuilder();
            string text = Text;
            int lineStart = 0;
            while (lineStart <= text.Length)
            {
                int lineEnd = text.IndexOf('\n', lineStart);
                if (lineEnd < 0)
                    lineEnd = text.Length;
                Select(lineStart, 0);
                if (paragraphs)
                    html.Append("<p align=\"").Append(SelectionAlignment.ToString().ToLowerInvariant()).Append("\">");
                string open = null;
                StringBuilder run = new StringBuilder();
                for (int i = lineStart; i < lineEnd; i++)
                {
                    Select(i, 1);
                    string tags = OpeningTags(SelectionFont ?? Font, SelectionColor, fonts, colors);
                    if (tags != open)
                    {
                        AppendRun(html, open, run);
                        open = tags;
                    }
                    run.Append(text[i]);
                }
                AppendRun(html, open, run);
                if (paragraphs)
                    html.Append("</p>");
                lineStart = lineEnd + 1;
            }
            Select(selectionStart, selectionLength);
            return html.ToString();
        }

        private static string OpeningTags(Font font, Color color, bool fonts, bool colors)
        {
            StringBuilder tags = new StringBuilder();
            if (fonts || colors)
            {
                tags.Append("<font");
                if (fonts)
                    tags.Append(" face=\"").Append(font.Name).Append("\" size=\"").Append(font.Size.ToString("0.##", CultureInfo.InvariantCulture)).Append('"');
                if (colors)
                    tags.AppendFormat(" color=\"#{0:X2}{1:X2}{2:X2}\"", color.R, color.G, color.B);
                tags.Append('>');
            }
            if (font.Bold)
                tags.Append("<b>");
            if (font.Italic)
                tags.Append("<i>");
            if (font.Underline)
                tags.Append("<u>");
            return tags.ToString();
        }

        private static void AppendRun(StringBuilder html, string open, StringBuilder run)
        {
            if (run.Length == 0)
                return;
            html.Append(open);
            foreach (char c in run.ToString())
                html.Append(c == '&' ? "&amp;" : c == '<' ? "&lt;" : c == '>' ? "&gt;" : c == '"' ? "&quot;" : c == '\'' ? "&apos;" : c.ToString());
            if (open.Contains("<u>"))
                html.Append("</u>");
            if (open.Contains("<i>"))
                html.Append("</i>");
            if (open.Contains("<b>"))
                html.Append("</b>");
            if (open.StartsWith("<font"))
                html.Append("</font>");
            run.Clear();
        }
    }
}
