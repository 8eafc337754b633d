using System.Text.RegularExpressions;

namespace Common
{
	public static class EmailTools
	{
		private static readonly Regex Address = new Regex(
			@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$");

		/// <summary>
		/// Whether the text is a local part, '@' and a dotted domain name.
		/// </summary>
		public static bool IsEmail(string address)
		{
			return address != null && Address.IsMatch(address);
		}
	}
}
