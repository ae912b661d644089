/*
 * Runs searches end to end. StandInService starts the service executable under mono once for
 * SearchTests, and Search types text into boxes and runs a command until IsLoading turns false.
 * The tests check each result word against the typed pattern and tiles, and check the single-row
 * "Ingen matchning" and "Serverfel!" results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using WordHelper.Swedish.WindowsPhoneClient.Model;
using Xunit;

// The stand-in and the unreachable-server test share one address: no two tests at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordHelper.Swedish.WindowsPhoneClient.Tests
{
	/// <summary>
	/// Runs the stand-in of stubs/WordHelperService as README starts it, for one test class.
	/// </summary>
	public sealed class StandInService : IDisposable
	{
		private readonly Process _process;

		public StandInService()
		{
			var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// With output at tests/bin/Debug/net48, four parents up is the directory holding tests
			// and stubs, and output.Parent.Name ("Debug") picks the service build of the same
			// configuration.
			var root = output.Parent.Parent.Parent.Parent.FullName;
			var exe = Path.Combine(root, "stubs", "WordHelperService", "bin", output.Parent.Name, "net48", "WordHelperService.exe");

			// The path is quoted so that spaces keep it one argument, and stdout is redirected so
			// its first line can be read.
			_process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			// ReadLine blocks until the service prints its listening line, so no test starts
			// before the host is open.
			Assert.Contains("listening", _process.StandardOutput.ReadLine());
		}

		public void Dispose()
		{
			// The service sleeps forever, so it has to be killed.
			_process.Kill();
			_process.WaitForExit();
		}
	}

	public static class Search
	{
		/// <summary>
		/// Types each character into the next box ('.' leaves it empty), as the page would.
		/// </summary>
		public static void Type(IEnumerable<ScrabbleLetter> boxes, string text)
		{
			foreach (var box in boxes.Zip(text, (letter, character) => new { letter, character }))
			{
				box.letter.Letter = box.character == '.' ? "" : box.character.ToString();
			}
		}

		public static List<string> Run(MainViewModel viewModel, bool scrabble)
		{
			var completed = new ManualResetEvent(false);
			viewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "IsLoading" && !viewModel.IsLoading)
				{
					completed.Set();
				}
			};

			(scrabble ? viewModel.GenerateWordsForScrabbleCommand : viewModel.GenerateWordsForCrossWordCommand).Execute(null);
			// The 60-second bound turns a search that never ends into a failure instead of a hang.
			Assert.True(completed.WaitOne(TimeSpan.FromSeconds(60)));

			return (scrabble ? viewModel.GeneratedWordsForScrabble : viewModel.GeneratedWordsForCrossWord).Select(x => x.Word).ToList();
		}
	}

	public class SearchTests : IClassFixture<StandInService>
	{
		[Fact]
		public void CrossWordSearchGivesWordsThatFit()
		{
			var viewModel = new MainViewModel();
			viewModel.ChosenNumberOfLettersForCrossWord = "5";
			Search.Type(viewModel.LettersForCrossWord, "k...a");

			var words = Search.Run(viewModel, false);

			Assert.NotEmpty(words);
			// The first letter matches in either case because the service compares lowercase, and
			// the three middle letters are free.
			Assert.All(words, word => Assert.Matches("^[kK].{3}a$", word));
		}

		[Theory]
		[InlineData("5", ".a...")]
		[InlineData("Any", "")]
		public void ScrabbleSearchGivesWordsThatFit(string length, string board)
		{
			// The trailing space is the blank tile.
			const string tiles = "hjsmtr ";
			var viewModel = new MainViewModel();
			viewModel.ChosenNumberOfLettersForScrabble = length;
			Search.Type(viewModel.BoardLettersForScrabble, board);
			Search.Type(viewModel.PlayerScrabbleLetters, tiles);

			var words = Search.Run(viewModel, true);

			Assert.NotEmpty(words);
			Assert.DoesNotContain("Ingen matchning", words);
			foreach (var word in words.Select(x => x.ToLowerInvariant()))
			{
				Assert.True(length == "Any" || word.Length == 5, word);
				// The tiles are copied for each word so that each tile is spent once within it.
				var tilesLeft = tiles.ToList();
				for (int i = 0; i < word.Length; i++)
				{
					// A cell holding a letter must match it, and any other position spends that
					// letter's tile or else the blank. For "Any" the board is empty, so every
					// position spends a tile.
					Assert.True(i < board.Length && board[i] != '.' ? board[i] == word[i] : tilesLeft.Remove(word[i]) || tilesLeft.Remove(' '), word);
				}
			}
		}

		[Fact]
		public void NoWordFitsGivesIngenMatchning()
		{
			var viewModel = new MainViewModel();
			viewModel.ChosenNumberOfLettersForCrossWord = "4";
			Search.Type(viewModel.LettersForCrossWord, "qqqq");

			// A pattern that no word fits gives the single row "Ingen matchning", not an empty
			// list.
			Assert.Equal(new[] { "Ingen matchning" }, Search.Run(viewModel, false));
		}
	}

	public class UnreachableServerTests
	{
		[Fact]
		public void SearchWithNoServerGivesServerfelAndEndsLoading()
		{
			// There is no StandInService fixture here, so nothing listens.
			var viewModel = new MainViewModel();
			var whileLoading = new List<bool>();
			viewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "IsLoading" && viewModel.IsLoading)
				{
					// The four flags are recorded as loading starts: the crossword is loading,
					// Scrabble is not, and both searches are off.
					whileLoading.AddRange(new[] { viewModel.IsLoadingForCrossWord, viewModel.IsLoadingForScrabble, viewModel.CanGenerateWordsForCrossWord, viewModel.CanGenerateWordsForScrabble });
				}
			};

			// The default single empty crossword cell is enough to send a request, which fails as
			// the single row "Serverfel!".
			Assert.Equal(new[] { "Serverfel!" }, Search.Run(viewModel, false));
			Assert.Equal(new[] { true, false, false, false }, whileLoading);
			Assert.False(viewModel.IsLoadingForCrossWord);
			Assert.True(viewModel.CanGenerateWordsForCrossWord);
		}
	}
}
