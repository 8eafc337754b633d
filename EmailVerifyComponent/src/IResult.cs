/*
 * Describes a verification outcome: its own code and text, a log, and the SMTP reply.
 */
namespace EmailVerifyComponent
{
	public interface IResult
	{
		int Code { get; set; }

		string Description { get; set; }

		string Log { get; set; }

		string Name { get; set; }

		int SMTPCode { get; set; }

		string SMTPMessage { get; set; }
	}
}
