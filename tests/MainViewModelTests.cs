/*
 * Checks MainViewModel with no server: that the box counts follow the chosen length strings, and
 * that each CanGenerate flag follows the validity of the letters typed, with a PropertyChanged on
 * change.
 */
using System.Collections.Generic;
using Xunit;

namespace WordHelper.Swedish.WindowsPhoneClient.Tests
{
	public class MainViewModelTests
	{
		[Fact]
		public void CellsFollowTheChosenLength()
		{
			var viewModel = new MainViewModel();
			// A new view model starts with a single box in each length-driven list.
			Assert.Single(viewModel.LettersForCrossWord);
			Assert.Single(viewModel.BoardLettersForScrabble);

			viewModel.ChosenNumberOfLettersForCrossWord = "6";
			Assert.Equal(6, viewModel.LettersForCrossWord.Count);
			// Going from 6 to 2 checks that the list shrinks as well as grows.
			viewModel.ChosenNumberOfLettersForCrossWord = "2";
			Assert.Equal(2, viewModel.LettersForCrossWord.Count);

			viewModel.ChosenNumberOfLettersForScrabble = "Any";
			// "Any" gives ten board cells, and the seven player tiles stay the same whatever the
			// length.
			Assert.Equal(10, viewModel.BoardLettersForScrabble.Count);
			viewModel.ChosenNumberOfLettersForScrabble = "4";
			Assert.Equal(4, viewModel.BoardLettersForScrabble.Count);
			Assert.Equal(7, viewModel.PlayerScrabbleLetters.Count);
		}

		[Fact]
		public void SearchIsEnabledOnlyOnValidLetters()
		{
			var viewModel = new MainViewModel();
			viewModel.ChosenNumberOfLettersForCrossWord = "3";
			var changed = new List<string>();
			viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

			// A digit is not a letter, so the crossword search turns off and says so.
			viewModel.LettersForCrossWord[1].Letter = "1";
			Assert.False(viewModel.CanGenerateWordsForCrossWord);
			Assert.Contains("CanGenerateWordsForCrossWord", changed);
			viewModel.LettersForCrossWord[1].Letter = "k";
			Assert.True(viewModel.CanGenerateWordsForCrossWord);

			// Two characters break the one-letter rule, while a lone space is the blank tile and
			// re-enables the search.
			viewModel.PlayerScrabbleLetters[6].Letter = "ab";
			Assert.False(viewModel.CanGenerateWordsForScrabble);
			viewModel.PlayerScrabbleLetters[6].Letter = " ";
			Assert.True(viewModel.CanGenerateWordsForScrabble);
		}
	}
}
