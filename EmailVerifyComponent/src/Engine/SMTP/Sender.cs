using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DnsClient;
using DnsClient.Protocol;

namespace Engine.SMTP
{
	/// <summary>
	/// Holds the SMTP dialogue of one task with the mail server of the recipient's domain, directly
	/// or through the first SOCKS5 server of Socks5List, up to RCPT TO: no DATA is sent.
	/// </summary>
	public class Sender
	{
		private Stream _Stream;
		private StreamReader _Reader;

		public ServersList Socks5List { get; set; }
		public SMTPTask smtpTask { get; set; }
		/// <summary>
		/// Timeout of socket operations, in milliseconds.
		/// </summary>
		public int Timeout { get; set; } = 60000;

		/// <summary>
		/// Runs the dialogue on the caller's thread. The reply that decided the result goes into the
		/// task's Reply; with no reply at all, IntCode is 0 and Message is the error's text.
		/// </summary>
		public void TestSend()
		{
			SMTPTask task = smtpTask;
			try
			{
				IPAddress mailServer = FindMailServer(task);
				Server proxy = task.SendingMode == TaskSendingMode.HighestPriority ? Socks5List[0] : null;
				using (TcpClient client = new TcpClient())
				{
					Connect(client, proxy != null ? proxy.Host : mailServer.ToString(), proxy != null ? proxy.Port : 25);
					_Stream = client.GetStream();
					if (proxy != null)
						ConnectViaSocks5(proxy, mailServer, 25);
					_Reader = new StreamReader(_Stream, Encoding.ASCII);
					task.Reply = Dialogue(task);
				}
			}
			catch (Exception ex)
			{
				task.Log.AppendLine("Error: " + ex.Message);
				task.Reply = new Reply { IntCode = 0, Message = ex.Message };
			}
			task.SetStatus(SMTPTask.DoneCode, task.Reply.IntCode + " " + task.Reply.Message);
		}

		/// <summary>
		/// Asks PrimaryDNS, then SecondaryDNS when the first does not answer, for the domain's MX
		/// host of best preference (the domain itself when it has none), then asks the server that
		/// answered for its address.
		/// </summary>
		private IPAddress FindMailServer(SMTPTask task)
		{
			IPAddress[] nameServers = new[] { task.PrimaryDNS, task.SecondaryDNS }
				.Select(s => IPAddress.TryParse(s, out IPAddress address) ? address : null)
				.Where(address => address != null).ToArray();
			LookupClient dns = new LookupClient(new LookupClientOptions(nameServers)
			{
				UseCache = false,
				UseRandomNameServer = false,
				Retries = 0
			});
			string domain = task.Rcpt.Substring(task.Rcpt.LastIndexOf('@') + 1);
			IDnsQueryResponse response = dns.Query(domain, QueryType.MX);
			MxRecord mx = response.Answers.MxRecords().OrderBy(r => r.Preference).FirstOrDefault();
			string host = mx != null ? mx.Exchange.Value : domain;
			ARecord a = dns.QueryServer(new[] { response.NameServer }, host, QueryType.A).Answers.ARecords().FirstOrDefault();
			if (a == null)
				throw new IOException("No mail server found for " + domain);
			task.Log.AppendLine("Mail server of " + domain + ": " + host + " (" + a.Address + ")");
			return a.Address;
		}

		private void Connect(TcpClient client, string host, int port)
		{
			smtpTask.Log.AppendLine("Connecting to " + host + ":" + port);
			client.ReceiveTimeout = client.SendTimeout = Timeout;
			IAsyncResult connecting = client.BeginConnect(host, port, null, null);
			if (!connecting.AsyncWaitHandle.WaitOne(Timeout))
				throw new TimeoutException("Connection to " + host + ":" + port + " timed out");
			client.EndConnect(connecting);
		}

		/// <summary>
		/// SOCKS5 (RFC 1928) CONNECT, with username and password (RFC 1929) when the server has a User.
		/// </summary>
		private void ConnectViaSocks5(Server proxy, IPAddress target, int port)
		{
			bool login = !string.IsNullOrEmpty(proxy.User);
			byte method = (byte)(login ? 2 : 0);
			if (Exchange(new byte[] { 5, 1, method }, 2)[1] != method)
				throw new IOException("The SOCKS5 server refused the authentication method");
			if (login)
			{
				byte[] user = Encoding.UTF8.GetBytes(proxy.User), password = Encoding.UTF8.GetBytes(proxy.Password ?? "");
				byte[] request = new byte[] { 1, (byte)user.Length }.Concat(user).Concat(new[] { (byte)password.Length }).Concat(password).ToArray();
				if (Exchange(request, 2)[1] != 0)
					throw new IOException("The SOCKS5 server refused the user name and password");
			}
			byte[] connect = new byte[] { 5, 1, 0, 1 }.Concat(target.GetAddressBytes()).Concat(new[] { (byte)(port >> 8), (byte)port }).ToArray();
			byte[] reply = Exchange(connect, 4);
			if (reply[1] != 0)
				throw new IOException("The SOCKS5 server could not connect, reply " + reply[1]);
			// The bound address and port follow: IPv4, a name with its length, or IPv6.
			ReadExactly(reply[3] == 1 ? 6 : reply[3] == 3 ? ReadExactly(1)[0] + 2 : 18);
			smtpTask.Log.AppendLine("Connected through SOCKS5 to " + target + ":" + port);
		}

		private byte[] Exchange(byte[] request, int replyLength)
		{
			_Stream.Write(request, 0, request.Length);
			return ReadExactly(replyLength);
		}

		private byte[] ReadExactly(int count)
		{
			byte[] buffer = new byte[count];
			for (int read = 0, n; read < count; read += n)
				if ((n = _Stream.Read(buffer, read, count - read)) == 0)
					throw new IOException("The SOCKS5 server closed the connection");
			return buffer;
		}

		/// <summary>
		/// Greeting, EHLO (HELO when EHLO is refused), MAIL FROM, RCPT TO and QUIT; the first
		/// refusal decides, else the reply to RCPT TO.
		/// </summary>
		private Reply Dialogue(SMTPTask task)
		{
			Reply reply = ReadReply();
			if (reply.IntCode == 220)
			{
				reply = Command("EHLO " + task.DomainForHELO);
				if (reply.IntCode / 100 != 2)
					reply = Command("HELO " + task.DomainForHELO);
				if (reply.IntCode / 100 == 2)
					reply = Command("MAIL FROM:<" + task.From + ">");
				if (reply.IntCode / 100 == 2)
					reply = Command("RCPT TO:<" + task.Rcpt + ">");
			}
			try { Command("QUIT"); }
			catch (IOException) { }
			return reply;
		}

		private Reply Command(string line)
		{
			smtpTask.Log.AppendLine("> " + line);
			byte[] data = Encoding.ASCII.GetBytes(line + "\r\n");
			_Stream.Write(data, 0, data.Length);
			return ReadReply();
		}

		/// <summary>
		/// Reads one reply, with all its lines; the message is their text without the code.
		/// </summary>
		private Reply ReadReply()
		{
			StringBuilder message = new StringBuilder();
			string line;
			do
			{
				line = _Reader.ReadLine();
				if (line == null)
					throw new IOException("The mail server closed the connection");
				smtpTask.Log.AppendLine("< " + line);
				message.Append(message.Length > 0 ? "\n" : "").Append(line.Length > 4 ? line.Substring(4) : "");
			}
			while (line.Length > 3 && line[3] == '-');
			return new Reply { IntCode = int.Parse(line.Substring(0, 3)), Message = message.ToString() };
		}
	}
}
