using System;
using System.Threading;
using EmailVerifyComponent;
using Engine.SMTP;

/// <summary>
/// Does a COM client's part: creates the verifier, sets it up and verifies the addresses given.
/// Usage: Example.exe --dns IP [--proxy HOST:PORT[:USER:PASSWORD]] [--start] ADDRESS...
/// With --start the addresses go through StartVerify, else through Verify.
/// </summary>
internal static class Program
{
	private static int Main(string[] args)
	{
		EmailVerifier verifier = new EmailVerifier();
		verifier.MailFROM = "verifier@localhost";
		verifier.DomainForHELO = "localhost";
		verifier.Tasks = new SMTPTasks();
		bool start = false;
		int i = 0;
		for (; i < args.Length && args[i].StartsWith("--"); i++)
		{
			if (args[i] == "--start") { start = true; continue; }
			string value = args[++i];
			if (args[i - 1] == "--dns") verifier.PrimaryDNS = value;
			else if (args[i - 1] == "--proxy")
			{
				string[] proxy = value.Split(':');
				verifier.UseProxy = true;
				verifier.ProxyHost = proxy[0];
				verifier.ProxyPort = int.Parse(proxy[1]);
				if (proxy.Length > 3) { verifier.ProxyUser = proxy[2]; verifier.ProxyPassword = proxy[3]; }
			}
			else { Console.Error.WriteLine("Unknown option " + args[i - 1]); return 2; }
		}
		for (; i < args.Length; i++)
		{
			string address = args[i];
			Console.Write(address + ": valid syntax " + verifier.EmailAddressIsValid(address) + "; ");
			if (start)
			{
				SMTPTask task = verifier.StartVerify(address);
				while (!task.Status.StartsWith(SMTPTask.DoneCode))
					Thread.Sleep(100);
				Console.WriteLine("task " + task.Status.Replace('\n', ' '));
			}
			else
			{
				IResult result = verifier.Verify(address);
				Console.WriteLine("Code " + result.Code + " (" + result.Name + "), SMTP " + result.SMTPCode + " " + result.SMTPMessage.Replace('\n', ' '));
			}
		}
		return 0;
	}
}
