using System.Text.RegularExpressions;

namespace ProcessMapEditor.Data.Util
{
	/// <summary>
	/// Checks the form of e-mail addresses (without "mailto:").
	/// </summary>
	public class EmailValidator
	{
		private static readonly EmailValidator instance = new EmailValidator();

		// local@domain.tld: dot-separated atoms on the left, dot-separated labels on the right
		// ending in a top-level domain of at least two letters.
		private static readonly Regex Pattern = new Regex(
			@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$",
			RegexOptions.CultureInvariant);

		public static EmailValidator Instance
		{
			get { return instance; }
		}

		public bool IsValid(string address)
		{
			return address != null && Pattern.IsMatch(address);
		}
	}
}
