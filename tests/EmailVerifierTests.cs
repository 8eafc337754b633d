/*
 * Tests EmailVerifier end to end against DNS, mail and SOCKS5 services on loopback addresses, and
 * tests SendingResults on its own. Each test builds a fresh verifier, so tests share no state.
 * Checks on Verify read IResult's Code, SMTPCode, SMTPMessage and Log. Tests of StartVerify poll
 * the task's Status for the DoneCode prefix until a time limit.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using EmailVerifyComponent;
using Engine.SMTP;
using Xunit;

/// <summary>
/// Runs against the loopback mail services that services.sh starts.
/// </summary>
public class EmailVerifierTests
{
	private static EmailVerifier NewVerifier()
	{
		return new EmailVerifier { PrimaryDNS = "127.0.0.1", MailFROM = "verifier@localhost", DomainForHELO = "localhost" };
	}

	/// <summary>
	/// A non-empty user is what makes Sender's SOCKS5 step offer method 2 and then send the login
	/// before CONNECT.
	/// </summary>
	private static EmailVerifier NewVerifierThroughProxy(int port)
	{
		EmailVerifier verifier = NewVerifier();
		verifier.UseProxy = true;
		verifier.ProxyHost = "127.0.0.1";
		verifier.ProxyPort = port;
		verifier.ProxyUser = "verify";
		verifier.ProxyPassword = "secret";
		return verifier;
	}

	[Fact]
	public void VerifyAcceptsKnownMailbox()
	{
		IResult result = NewVerifier().Verify("postmaster@example.test");
		Assert.Equal(1, result.Code);
		Assert.Equal(250, result.SMTPCode);
		// Sender.Command writes each command it sends into the log with a "> " prefix.
		Assert.Contains("> RCPT TO:<postmaster@example.test>", result.Log);
	}

	[Fact]
	public void VerifyRejectsUnknownMailbox()
	{
		IResult result = NewVerifier().Verify("nosuchuser@example.test");
		// A 550 reply saying "User unknown" matches the unknown-mailbox pattern and not the
		// blocked pattern, so Get gives status 2.
		Assert.Equal(2, result.Code);
		Assert.Equal(550, result.SMTPCode);
		Assert.Contains("User unknown", result.SMTPMessage);
	}

	[Fact]
	public void VerifyGivesMalformedAddressStatus3WithoutDialogue()
	{
		IResult result = NewVerifier().Verify("not-an-address");
		// Status 3 together with an empty Log shows that the address was refused before any DNS or
		// SMTP step.
		Assert.Equal(3, result.Code);
		Assert.Equal(0, result.SMTPCode);
		Assert.Equal("", result.Log);
	}

	[Fact]
	public void VerifyGivesNoReplyForDomainWithoutMailServer()
	{
		IResult result = NewVerifier().Verify("someone@nosuch.test");
		// The domain has no MX record, so the domain itself is looked up. It has no A record
		// either, so FindMailServer throws and the reply becomes IntCode 0 with the error text.
		Assert.Equal(0, result.Code);
		Assert.Contains("No mail server", result.SMTPMessage);
	}

	[Fact]
	public void VerifyAsksSecondaryDnsWhenPrimaryDoesNotAnswer()
	{
		EmailVerifier verifier = NewVerifier();
		// Nothing answers on 127.0.0.2. Sender's DNS client takes the servers in order with no
		// retries, so the answer comes from the secondary.
		verifier.PrimaryDNS = "127.0.0.2";
		verifier.SecondaryDNS = "127.0.0.1";
		Assert.Equal(250, verifier.Verify("postmaster@example.test").SMTPCode);
	}

	[Fact]
	public void VerifyGoesThroughProxy()
	{
		IResult result = NewVerifierThroughProxy(1080).Verify("postmaster@example.test");
		Assert.Equal(250, result.SMTPCode);
		Assert.Contains("Connected through SOCKS5", result.Log);
	}

	[Fact]
	public void VerifyThroughProxyWhereNothingListensGivesNoReply()
	{
		// Nothing listens on port 1, so Connect fails and the catch in TestSend turns the error
		// into IntCode 0.
		IResult result = NewVerifierThroughProxy(1).Verify("postmaster@example.test");
		Assert.Equal(0, result.Code);
		Assert.Equal(0, result.SMTPCode);
	}

	[Fact]
	public void TimeoutSetAfterConstructionReachesVerifyAndMailer()
	{
		// A proxy that takes the connection and never answers.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		// Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
		silent.Start();
		EmailVerifier verifier = NewVerifierThroughProxy(((IPEndPoint)silent.LocalEndpoint).Port);
		// With a 1 ms timeout, the unanswered SOCKS5 greeting read fails at once. If the value did
		// not reach the mailer, the read would wait 60000 ms and go past the 20000 ms limit.
		verifier.Timeout = 1;
		verifier.Tasks = new SMTPTasks();
		Stopwatch clock = Stopwatch.StartNew();
		SMTPTask task = verifier.StartVerify("postmaster@example.test");
		Assert.Equal(0, verifier.Verify("postmaster@example.test").SMTPCode);
		while (!task.Status.StartsWith(SMTPTask.DoneCode) && clock.ElapsedMilliseconds < 20000)
			Thread.Sleep(50);
		Assert.InRange(clock.ElapsedMilliseconds, 0, 20000);
		Assert.Equal(0, task.Reply.IntCode);
		silent.Stop();
	}

	[Fact]
	public void StartVerifyListsTaskAndEndsWithServerReply()
	{
		EmailVerifier verifier = NewVerifier();
		verifier.Tasks = new SMTPTasks();
		SMTPTask task = verifier.StartVerify("nosuchuser@example.test");
		Assert.Contains(task, verifier.Tasks);
		Stopwatch clock = Stopwatch.StartNew();
		while (!task.Status.StartsWith(SMTPTask.DoneCode) && clock.ElapsedMilliseconds < 30000)
			Thread.Sleep(50);
		Assert.Equal(550, task.Reply.IntCode);
		// The queue line has to come before any line Sender appends, such as "Connecting to".
		Assert.StartsWith("Task is in queue:", task.Log.ToString());
	}

	[Theory]
	[InlineData("postmaster@example.test", true)]
	[InlineData("no-at-sign.example.test", false)]
	[InlineData("user@nodot", false)]
	[InlineData(null, false)]
	public void EmailAddressIsValid(string address, bool expected)
	{
		// Under the EmailTools pattern, "user@nodot" fails because the domain needs a dot and a
		// final label of at least two letters.
		Assert.Equal(expected, NewVerifier().EmailAddressIsValid(address));
	}

	[Theory]
	[InlineData(250, "2.1.5 Ok", 1)]
	[InlineData(550, "5.1.1 <a@example.test>: Recipient address rejected: User unknown", 2)]
	[InlineData(550, "5.7.1 Client host rejected: Access denied", 4)]
	[InlineData(550, "5.7.1 Message refused", 5)]
	[InlineData(451, "4.3.0 Try again later", 6)]
	[InlineData(0, "Connection refused", 0)]
	public void SendingResultsTakeCodeAndText(int smtpCode, string smtpMessage, int expected)
	{
		// Get chooses by code divided by 100. For example, 250 gives 1, 451 gives 6 and 0 gives 0.
		// For 5xx codes the blocked pattern is tried first, so "Client host rejected" gives 4,
		// while "Message refused" matches neither pattern and gives 5.
		Assert.Equal(expected, new SendingResults().Get(smtpCode, smtpMessage).Code);
	}
}
