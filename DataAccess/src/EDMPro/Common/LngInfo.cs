namespace EDMPro.Common
{
	/// <summary>
	/// A language as its file holds it: the texts that the windows show.
	/// </summary>
	public class LngInfo
	{
		public string MainFormCaption { get; set; }
	}
}
