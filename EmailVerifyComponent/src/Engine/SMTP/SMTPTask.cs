using System.Collections.Generic;
using System.Text;

namespace Engine.SMTP
{
	public enum SendingType { Direct }

	/// <summary>
	/// How the mailer reaches mail servers: directly, or through the SOCKS5 server of its list.
	/// </summary>
	public enum SendingMode { Direct, ViaSocks5 }

	/// <summary>
	/// A HighestPriority task goes through the SOCKS5 server, as the mailer does when it is not Direct.
	/// </summary>
	public enum TaskSendingMode { ScheduledStart, HighestPriority }

	public class Reply
	{
		/// <summary>
		/// The server's reply code; 0 when no reply came, and Message then tells why.
		/// </summary>
		public int IntCode { get; set; }
		public string Message { get; set; } = "";
	}

	public class Server
	{
		public string Host { get; set; }
		public int Port { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
	}

	public class ServersList : List<Server> { }

	public class SMTPTasks : List<SMTPTask> { }

	/// <summary>
	/// One address to verify. Its Status starts with DoneCode once Reply and Log are complete.
	/// </summary>
	public class SMTPTask
	{
		public const string DoneCode = "Done";

		public string From { get; set; }
		public string DomainForHELO { get; set; }
		public string Rcpt { get; set; }
		public string Message { get; set; }
		public string PrimaryDNS { get; set; }
		public string SecondaryDNS { get; set; }
		public TaskSendingMode SendingMode { get; set; }
		public Sender Sender { get; set; }
		public Reply Reply { get; set; } = new Reply();
		public StringBuilder Log { get; } = new StringBuilder();
		public string Status { get; set; }

		public void SetStatus(string code, string text)
		{
			Status = code.Length > 0 ? code + ": " + text : text;
		}
	}
}
