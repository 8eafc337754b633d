/*
 * Declares the COM-visible contract for email verification: SMTP, proxy, threading, timeout and
 * DNS settings, plus Verify returning an IResult and StartVerify returning an SMTPTask.
 */
using System;
using System.Runtime.InteropServices;
using Engine.SMTP;

namespace EmailVerifyComponent
{
	/// <summary>
	/// The fixed Guid gives COM clients a stable interface identity.
	/// </summary>
	[Guid("02A0BCF3-66F0-4736-A20B-8DD4C5FAAA57")]
	[ComVisible(true)]
	public interface IEmailVerifier
	{
		string MailFROM { get; set; }

		string DomainForHELO { get; set; }

		bool UseProxy { get; set; }

		string ProxyHost { get; set; }

		int ProxyPort { get; set; }

		string ProxyUser { get; set; }

		string ProxyPassword { get; set; }

		int MaxThreadsCount { get; set; }

		int Timeout { get; set; }

		string PrimaryDNS { get; set; }

		string SecondaryDNS { get; set; }

		SMTPTasks Tasks { get; set; }

		IResult Verify(string EmailAddress);

		SMTPTask StartVerify(string EmailAddress);
	}
}
