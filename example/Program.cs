/*
 * Runs one crossword or Scrabble search from the command line through MainViewModel. It sets the
 * chosen length, types the arguments into the boxes and checks that the search is enabled. It then
 * runs the command and blocks until IsLoading turns false, and prints each result word. It returns
 * 2 on bad usage, 1 when the search is disabled and 0 after printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WordHelper.Swedish.WindowsPhoneClient.Model;

namespace WordHelper.Swedish.WindowsPhoneClient.Example
{
	/// <summary>
	/// Does the phone page's part from the command line: chooses the length, types each box and
	/// runs the search. A '.' leaves a box empty; a space among the tiles is the blank tile.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// A crossword takes exactly three arguments, as in "crossword 5 k...a"; a Scrabble
			// search takes exactly four.
			var crossWord = args.Length == 3 && args[0] == "crossword";
			if (!crossWord && !(args.Length == 4 && args[0] == "scrabble"))
			{
				Console.Error.WriteLine("usage: crossword LENGTH CELLS | scrabble LENGTH|Any BOARD TILES");
				return 2;
			}

			var viewModel = new MainViewModel();

			if (crossWord)
			{
				// The length goes first, because Type only fills boxes that already exist.
				viewModel.ChosenNumberOfLettersForCrossWord = args[1];
				Type(viewModel.LettersForCrossWord, args[2]);
			}
			else
			{
				viewModel.ChosenNumberOfLettersForScrabble = args[1];
				Type(viewModel.BoardLettersForScrabble, args[2]);
				Type(viewModel.PlayerScrabbleLetters, args[3]);
			}

			if (!(crossWord ? viewModel.CanGenerateWordsForCrossWord : viewModel.CanGenerateWordsForScrabble))
			{
				Console.WriteLine("The search is disabled: every box takes one letter, or is left empty.");
				return 1;
			}

			var completed = new ManualResetEvent(false);
			// The handler is attached before Execute, so a search that finishes during Execute
			// still sets the event.
			viewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "IsLoading" && !viewModel.IsLoading)
				{
					completed.Set();
				}
			};

			(crossWord ? viewModel.GenerateWordsForCrossWordCommand : viewModel.GenerateWordsForScrabbleCommand).Execute(null);
			completed.WaitOne();

			foreach (var word in crossWord ? viewModel.GeneratedWordsForCrossWord : viewModel.GeneratedWordsForScrabble)
			{
				Console.WriteLine(word.Word);
			}

			viewModel.Dispose();
			return 0;
		}

		/// <summary>
		/// Zip stops at the shorter side, so for five boxes and "k.a" only the first three are set,
		/// to "k", "", "a". Extra characters are dropped, and untouched boxes keep their letter.
		/// </summary>
		private static void Type(IEnumerable<ScrabbleLetter> boxes, string text)
		{
			foreach (var box in boxes.Zip(text, (letter, character) => new { letter, character }))
			{
				box.letter.Letter = box.character == '.' ? "" : box.character.ToString();
			}
		}
	}
}
