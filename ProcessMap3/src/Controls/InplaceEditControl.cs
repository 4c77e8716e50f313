using System;
using System.Drawing;
using System.Windows.Forms;

using HtmlRichText;
using System.Text.RegularExpressions;

namespace ProcessMap3.Controls
{
    public class InplaceEditControl : HtmlRichTextBox
    {
        // Editing rich text
        public void ChangeSelectionFontStyle(bool enable, FontStyle style)
        {
            int position = SelectionStart;
            int length = SelectionLength;
            FontStyle fontStyle;

            // When disabling, XOR with all four style flags gives a mask without the given style;
            // ANDing with it below removes only that style.
            if (enable == true) fontStyle = style;
            else fontStyle = style ^ (FontStyle.Bold | FontStyle.Italic |
                        FontStyle.Underline | FontStyle.Strikeout);


            // Suspend layout while the selection is changed character by character
            SuspendLayout();
            // Styles are changed one character at a time because SelectionFont is null when the
            // selection spans mixed styles.
            for (int i = position; i < (position + length); i++)
            {
                // Select a single character
                SelectionStart = i;
                SelectionLength = 1;

                // If the selection includes more than one style, the SelectionFont property is null; so need to avoid that
                // (if one of the selected characters is, say, bold, and the other not bold, setting SelectionFont.Bold = false
                // will normalize the two chars, but SelectionFont is null in the instant after clicking the Bold button)
                if (enable == true) SelectionFont = new Font(SelectionFont, SelectionFont.Style | fontStyle);
                else SelectionFont = new Font(SelectionFont, SelectionFont.Style & fontStyle);
            }

            // revert to original selection
            SelectionStart = position;
            // Restores the caller's selection, which the loop moved character by character.
            SelectionLength = length;

            // Resume layout
            ResumeLayout();
        }



        public string GetHTML()
        {
            string ret = GetHTML(true, true, true);
            // The entity lists pair by index, so both arrays must keep the same length and order.
            string[] badStrings = { @"&quot;", @"&apos;" };
            string[] goodStrings = { @"""", @"'" };
            for (int i = 0; i < goodStrings.Length; i++)
            {
                ret = ret.Replace(badStrings[i], goodStrings[i]);
            }
            // The lazy ".*?" removes each opening font tag separately instead of running to the
            // last ">" on the line; the text inside is kept.
            ret = System.Text.RegularExpressions.Regex.Replace(ret, @"<font.*?>", "", RegexOptions.Multiline);
            ret = System.Text.RegularExpressions.Regex.Replace(ret, @"</font>", "", RegexOptions.Multiline);
            // Paragraph tags are dropped without a line break, so text from separate paragraphs
            // runs together.
            ret = System.Text.RegularExpressions.Regex.Replace(ret, @"<p align=.*?>", "", RegexOptions.Multiline);
            ret = System.Text.RegularExpressions.Regex.Replace(ret, @"</p>", "", RegexOptions.Multiline);
            return ret;
        }
    }
}
