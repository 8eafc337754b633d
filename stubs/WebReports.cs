// Stand-in for the maker's web report service, which can't be had: reports go to standard error.
namespace Common
{
	internal static class WebReports
	{
		internal static void SendWebBugReport(string report) => System.Console.Error.WriteLine(report);
	}
}
