using System;

namespace Common
{
	/// <summary>
	/// Hands errors on to the report handler that the host sets.
	/// </summary>
	public static class ExMgr
	{
		public delegate void DelegateSendWebBugReport(string report);

		public static DelegateSendWebBugReport handlerSendAlertReport;
		public static DelegateSendWebBugReport handlerSendErrorReport;

		public static void Error(Exception ex)
		{
			handlerSendErrorReport?.Invoke(ex.ToString());
		}
	}
}
