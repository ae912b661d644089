namespace WordHelper.Swedish.WindowsPhoneClient.Model
{
	/// <summary>
	/// One row of a result list.
	/// </summary>
	public class ScrabbleWord
	{
		public ScrabbleWord(string word)
		{
			Word = word;
		}

		public string Word
		{
			get;
			private set;
		}
	}
}
