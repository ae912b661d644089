using System;

namespace WordHelper.Swedish.WindowsPhoneClient.Model
{
	/// <summary>
	/// One letter box: a crossword cell, a Scrabble board cell or a player's tile.
	/// </summary>
	public class ScrabbleLetter
	{
		private string _letter = "";

		public string Letter
		{
			get
			{
				return _letter;
			}
			// Raised on every set, so the search buttons follow the box both ways.
			set
			{
				_letter = value;

				var handler = ValidLetterCompleted;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// An empty box, a single space (the blank tile) or exactly one letter.
		/// </summary>
		public bool ValidLetter
		{
			get
			{
				return _letter == "" || _letter == " " || (_letter.Length == 1 && char.IsLetter(_letter[0]));
			}
		}

		public event EventHandler ValidLetterCompleted;
	}
}
