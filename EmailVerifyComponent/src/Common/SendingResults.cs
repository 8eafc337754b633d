using System.Text.RegularExpressions;

namespace Common
{
	public class SendingResult
	{
		public SendingResult(int code, string name, string description)
		{
			Code = code;
			Name = name;
			Description = description;
		}

		public int Code { get; }
		public string Name { get; }
		public string Description { get; }
	}

	/// <summary>
	/// The status table; an entry's index is its Code.
	/// </summary>
	public class SendingResults
	{
		private static readonly Regex Blocked = new Regex("block|black ?list|spam|client host|reputation", RegexOptions.IgnoreCase);
		private static readonly Regex UnknownMailbox = new Regex("unknown|no such|not exist|not found|mailbox unavailable", RegexOptions.IgnoreCase);

		private readonly SendingResult[] _Items =
		{
			new SendingResult(0, "No reply", "No mail server of the domain replied."),
			new SendingResult(1, "Valid", "The mail server accepts the mailbox."),
			new SendingResult(2, "Unknown mailbox", "The mail server does not know the mailbox."),
			new SendingResult(3, "Malformed", "The address is not well formed."),
			new SendingResult(4, "Blocked", "The mail server refuses this client, not the mailbox."),
			new SendingResult(5, "Rejected", "The mail server refuses the mailbox."),
			new SendingResult(6, "Try later", "The mail server asks to try again later.")
		};

		public SendingResult this[int code] => _Items[code];

		/// <summary>
		/// The status of a reply from its code and its text together: a 5xx that says the client is
		/// blocked and one that says the mailbox is unknown get different statuses.
		/// </summary>
		public SendingResult Get(int smtpCode, string smtpMessage)
		{
			switch (smtpCode / 100)
			{
				case 2: return _Items[1];
				case 4: return _Items[6];
				case 5: return _Items[Blocked.IsMatch(smtpMessage) ? 4 : UnknownMailbox.IsMatch(smtpMessage) ? 2 : 5];
				default: return _Items[0];
			}
		}
	}
}
