using System.Globalization;
using System.Text;

namespace Beldavia
{
    /// <summary>
    /// String conversions.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Returns <paramref name="s"/> as a quoted JavaScript string literal ('...'), with quotes,
        /// backslashes, line breaks, control characters and &lt; &gt; &amp; escaped, so it can be put
        /// directly into a script or an event attribute. Null gives ''.
        /// </summary>
        public static string EncodeJavaScriptString(string s)
        {
            var sb = new StringBuilder("'");
            if (s != null)
            {
                foreach (char c in s)
                {
                    switch (c)
                    {
                        case '\'': sb.Append("\\'"); break;
                        case '"': sb.Append("\\\""); break;
                        case '\\': sb.Append("\\\\"); break;
                        case '\n': sb.Append("\\n"); break;
                        case '\r': sb.Append("\\r"); break;
                        case '\t': sb.Append("\\t"); break;
                        default:
                            if (c < ' ' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                            {
                                sb.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
                            }
                            else
                            {
                                sb.Append(c);
                            }
                            break;
                    }
                }
            }
            return sb.Append('\'').ToString();
        }

        /// <summary>
        /// The integer that <paramref name="s"/> holds, or <paramref name="defaultValue"/> when it
        /// can't be read as one.
        /// </summary>
        public static int ToInt32(string s, int defaultValue)
        {
            int result;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }
}
