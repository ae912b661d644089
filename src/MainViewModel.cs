/*
 * Drives a word-lookup page with two modes: a Scrabble mode that uses board letter slots plus a
 * fixed row of player letters, and a crossword mode that uses one row of letter slots. The
 * chosen-length setters grow or shrink the slot collections and hook each new ScrabbleLetter's
 * ValidLetterCompleted, so the Can… properties are re-announced as letters are filled in. A
 * command sets its mode's loading flag, then GenerateWords sets the shared IsLoading flag and
 * starts an asynchronous GetWords call on a fresh service client. The matching completion handler
 * replaces that mode's result collection and clears both flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Globalization;
using WordHelper.Swedish.WindowsPhoneClient.Commanding;
using WordHelper.Swedish.WindowsPhoneClient.Model;

namespace WordHelper.Swedish.WindowsPhoneClient
{
	public class MainViewModel : INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Largest length offered ("1" to "10"), and also the board slot count used when the
		/// Scrabble length is "Any".
		/// </summary>
		private const int NUMBER_OF_LETTERS = 10;
		/// <summary>
		/// Count of player letter slots; they are created once in the constructor and never
		/// resized.
		/// </summary>
		private const int NUMBER_OF_SCRABBLE_LETTERS = 7;
		/// <summary>
		/// Sent as the language argument of every GetWords request.
		/// </summary>
		private const string CLIENT_LANGUAGE = "Svenska";
		
		private bool _isLoading;

		private string _chosenNumberOfLettersForScrabble;
		private string _chosenNumberOfLettersForCrossWord;

		private bool _isLoadingForScrabble;
		private bool _isLoadingForCrossWord;

		public MainViewModel()
		{
			// CanExecute is always true here; whether generation is allowed is exposed through the
			// CanGenerate… properties instead.
			GenerateWordsForScrabbleCommand = new DelegateCommand(GenerateWordsForScrabble, x => true);
			GenerateWordsForCrossWordCommand = new DelegateCommand(GenerateWordsForCrossWord, x => true);

			NumberOfLetters = new List<string>();
			GeneratedWordsForScrabble = new ObservableCollection<ScrabbleWord>();
			BoardLettersForScrabble = new ObservableCollection<ScrabbleLetter>();
			PlayerScrabbleLetters = new ObservableCollection<ScrabbleLetter>();
			GeneratedWordsForCrossWord = new ObservableCollection<ScrabbleWord>();
			LettersForCrossWord = new ObservableCollection<ScrabbleLetter>();

			// Builds "1" through "10"; the list holds no "Any" entry, so that value reaches the
			// Scrabble setter only if assigned from outside this list.
			for (int i = 1; i <= NUMBER_OF_LETTERS; i++)
			{
				NumberOfLetters.Add(i.ToString(CultureInfo.InvariantCulture));
			}

			for (int i = 0; i < NUMBER_OF_SCRABBLE_LETTERS; i++)
			{
				var scrabbleLetter = new ScrabbleLetter();
				scrabbleLetter.ValidLetterCompleted += ValidLetterCompleted; 
				PlayerScrabbleLetters.Add(scrabbleLetter);
			}

			// Assigning through the properties builds the first slots; with "1" and empty
			// collections, each setter adds one ScrabbleLetter. This must run after the
			// collections are created.
			ChosenNumberOfLettersForScrabble = NumberOfLetters.First();
			ChosenNumberOfLettersForCrossWord = NumberOfLetters.First();
		}

		#region Properties

		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
			set
			{
				_isLoading = value;
				this.OnPropertyChanged("IsLoading");

				// The loading and Can… properties are computed from _isLoading, so they are
				// re-announced whenever it changes.
				this.OnPropertyChanged("IsLoadingForScrabble");
				this.OnPropertyChanged("IsLoadingForCrossWord");
				
				this.OnPropertyChanged("CanGenerateWordsForScrabble");
				this.OnPropertyChanged("CanGenerateWordsForCrossWord");
			}
		}

		public List<string> NumberOfLetters
		{
			get;
			set;
		}

		public string ChosenNumberOfLettersForScrabble
		{
			get
			{
				return _chosenNumberOfLettersForScrabble;
			}
			set
			{
				_chosenNumberOfLettersForScrabble = value;
				
				// Shrink path, e.g. 10 slots and "4" chosen: the count is captured first because
				// Count drops on each removal, so the loop runs 10 - 4 = 6 times, unhooking and
				// removing the last slot each time. Any text other than "Any" must parse as an
				// integer.
				if (_chosenNumberOfLettersForScrabble != "Any" && BoardLettersForScrabble.Count > int.Parse(_chosenNumberOfLettersForScrabble))
				{
					var _chosenNumberOfLettersForScrabbleInt = int.Parse(_chosenNumberOfLettersForScrabble);

					var currentNumberOfLetters = BoardLettersForScrabble.Count;
					for (int i = 0; i < currentNumberOfLetters - _chosenNumberOfLettersForScrabbleInt; i++)
					{
						BoardLettersForScrabble.Last().ValidLetterCompleted -= ValidLetterCompleted;
						BoardLettersForScrabble.Remove(BoardLettersForScrabble.Last());
					}

					return;
				}

				// Grow path: "Any" means NUMBER_OF_LETTERS slots, so 3 existing slots and "Any"
				// add 7; an equal count adds nothing.
				var parsedInteger = _chosenNumberOfLettersForScrabble == "Any" ? NUMBER_OF_LETTERS : int.Parse(_chosenNumberOfLettersForScrabble);
				
				var currentNumberOfLettersForScrabble = BoardLettersForScrabble.Count;
				for (int i = 0; i < parsedInteger - currentNumberOfLettersForScrabble; i++)
				{
					var scrabbleLetter = new ScrabbleLetter();
					scrabbleLetter.ValidLetterCompleted += ValidLetterCompleted; 
					BoardLettersForScrabble.Add(scrabbleLetter);
				}
			}
		}

		public string ChosenNumberOfLettersForCrossWord
		{
			get
			{
				return _chosenNumberOfLettersForCrossWord;
			}
			set
			{
				_chosenNumberOfLettersForCrossWord = value;
				
				// Same resize rule as the Scrabble setter, but with no "Any" case, so every value
				// must parse as an integer.
				if (LettersForCrossWord.Count > int.Parse(_chosenNumberOfLettersForCrossWord)) 
				{
					var _chosenNumberOfLettersForCrossWordInt = int.Parse(_chosenNumberOfLettersForCrossWord);
					
					var currentNumberOfLetters = LettersForCrossWord.Count;
					for (int i = 0; i < currentNumberOfLetters - _chosenNumberOfLettersForCrossWordInt; i++)
					{
						LettersForCrossWord.Last().ValidLetterCompleted -= ValidLetterCompleted;
						LettersForCrossWord.Remove(LettersForCrossWord.Last());
					}
					
					return;
				}

				var parsedInteger = int.Parse(_chosenNumberOfLettersForCrossWord);
				
				var currentNumberOfLettersForCrossWord = LettersForCrossWord.Count;
				for (int i = 0; i < parsedInteger - currentNumberOfLettersForCrossWord; i++)
				{
					var scrabbleLetter = new ScrabbleLetter();
					scrabbleLetter.ValidLetterCompleted += ValidLetterCompleted; 
					LettersForCrossWord.Add(scrabbleLetter);
				}
			}
		}

		/// <summary>
		/// Shared by every slot in all three collections, so it re-announces both Can… properties
		/// whichever mode raised it.
		/// </summary>
		void ValidLetterCompleted(object sender, EventArgs e)
		{
			this.OnPropertyChanged("CanGenerateWordsForScrabble");
			this.OnPropertyChanged("CanGenerateWordsForCrossWord");
		}

		public ObservableCollection<ScrabbleLetter> BoardLettersForScrabble
		{
			get;
			set;
		}

		public ObservableCollection<ScrabbleLetter> PlayerScrabbleLetters
		{
			get;
			set;
		}

		public ObservableCollection<ScrabbleWord> GeneratedWordsForScrabble
		{
			get;
			set;
		}

		public DelegateCommand GenerateWordsForScrabbleCommand
		{
			get;
			set;
		}

		public ObservableCollection<ScrabbleLetter> LettersForCrossWord
		{
			get;
			set;
		}

		public ObservableCollection<ScrabbleWord> GeneratedWordsForCrossWord
		{
			get;
			set;
		}

		public DelegateCommand GenerateWordsForCrossWordCommand
		{
			get;
			set;
		}
		
		public bool IsLoadingForScrabble
		{
			get
			{
				// Reads true only while the shared request flag is also set, so a stale per-mode
				// flag shows nothing once IsLoading is false.
				return _isLoading && _isLoadingForScrabble;
			}
			set
			{
				_isLoadingForScrabble = value;
				this.OnPropertyChanged("IsLoadingForScrabble");
			}
		}
		
		public bool IsLoadingForCrossWord
		{
			get
			{
				return _isLoading && _isLoadingForCrossWord;
			}
			set
			{
				_isLoadingForCrossWord = value;
				this.OnPropertyChanged("IsLoadingForCrossWord");
			}
		}

		public bool CanGenerateWordsForScrabble
		{
			get
			{
				// All returns true on an empty collection, so empty slot collections never block
				// generation.
				return !_isLoading && 
						(BoardLettersForScrabble.All(x => x.ValidLetter) &&
						 PlayerScrabbleLetters.All(x => x.ValidLetter));
			}
		}
		
		public bool CanGenerateWordsForCrossWord
		{
			get
			{
				return !_isLoading && LettersForCrossWord.All(x => x.ValidLetter);
			}
		}

		#endregion Properties

		#region Events

		private void GenerateWordsForScrabble(object param)
		{
			// Setting this first announces it while _isLoading is still false, so it reads false;
			// the IsLoading = true inside GenerateWords re-announces it, and it then reads true.
			IsLoadingForScrabble = true;

			GenerateWords(true);
		}


		private void GenerateWordsForCrossWord(object param)
		{
			IsLoadingForCrossWord = true;

			GenerateWords(false);
		}

		private void GenerateWords(bool scrabbleMode)
		{
			IsLoading = true;

			// A new client is built per request, and its completion handler is attached only to
			// that client.
			var wordHelperServiceClient = new WordHelperService.WordHelperServiceClient();

			ObservableCollection<string> letters;

			ObservableCollection<string> scrabbleLetters;

			int? wordLength = null;

			if (scrabbleMode)
			{
				wordHelperServiceClient.GetWordsCompleted += ServiceClientOnGetWordsForScrabbleCompleted;
				
				// Board letters are trimmed before sending, while player letters are sent as
				// entered.
				letters = new ObservableCollection<string>(
					BoardLettersForScrabble.Select(x => x.Letter.Trim()));

				scrabbleLetters = new ObservableCollection<string>(
					PlayerScrabbleLetters.Select(x => x.Letter));

				// "Any" sends a null length; otherwise the chosen text is parsed.
				wordLength = (ChosenNumberOfLettersForScrabble == "Any") ? (int?)null : int.Parse(ChosenNumberOfLettersForScrabble);
			}
			else
			{
				wordHelperServiceClient.GetWordsCompleted += ServiceClientOnGetWordsForCrossWordCompleted;
				
				letters = new ObservableCollection<string>(
					LettersForCrossWord.Select(x => x.Letter.Trim()));

				wordLength = int.Parse(ChosenNumberOfLettersForCrossWord);

				// Crossword requests always send an empty player-letter collection.
				scrabbleLetters = new ObservableCollection<string>();
			}

			wordHelperServiceClient.GetWordsAsync(
				wordLength,
				letters,
				scrabbleLetters,
				CLIENT_LANGUAGE);
		}

		private void ServiceClientOnGetWordsForCrossWordCompleted(object sender, WordHelperService.GetWordsCompletedEventArgs getWordsCompletedEventArgs)
		{
			// The old collection is emptied and announced, then replaced by a new instance below;
			// bindings pick up the new instance from the second notification.
			GeneratedWordsForCrossWord.Clear();
			OnPropertyChanged("GeneratedWordsForCrossWord");

			var result = new List<ScrabbleWord>();

			// A request error yields the single entry "Serverfel!", and a successful but empty
			// result yields "Ingen matchning", so the list is never empty after a reply.
			if (getWordsCompletedEventArgs.Error == null)
			{
				result.AddRange(getWordsCompletedEventArgs.Result.Select(word => new ScrabbleWord(word)));
			}
			else
			{
				result.Add(new ScrabbleWord("Serverfel!"));
			}

			if (!result.Any())
			{
				result.Add(new ScrabbleWord("Ingen matchning"));
			}

			GeneratedWordsForCrossWord = new ObservableCollection<ScrabbleWord>(result);
			OnPropertyChanged("GeneratedWordsForCrossWord");

			// Clearing IsLoading also re-announces the Can… properties, which re-enables
			// generation once every slot is valid.
			IsLoading = false;
			IsLoadingForCrossWord = false;
		}

		private void ServiceClientOnGetWordsForScrabbleCompleted(object sender, WordHelperService.GetWordsCompletedEventArgs getWordsCompletedEventArgs)
		{
			GeneratedWordsForScrabble.Clear();
			OnPropertyChanged("GeneratedWordsForScrabble");

			var result = new List<ScrabbleWord>();

			// The same result rules as the crossword handler apply: an error gives "Serverfel!"
			// and an empty reply gives "Ingen matchning".
			if (getWordsCompletedEventArgs.Error == null)
			{
				result.AddRange(getWordsCompletedEventArgs.Result.Select(word => new ScrabbleWord(word)));
			}
			else
			{
				result.Add(new ScrabbleWord("Serverfel!"));
			}

			if (!result.Any())
			{
				result.Add(new ScrabbleWord("Ingen matchning"));
			}

			GeneratedWordsForScrabble = new ObservableCollection<ScrabbleWord>(result);
			OnPropertyChanged("GeneratedWordsForScrabble");

			IsLoading = false;
			IsLoadingForScrabble = false;
		}

		#endregion Events

		#region Implementations

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			// Copying to a local before the null check avoids invoking a handler list that was
			// emptied between the check and the call.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Drops both result collections and unhooks ValidLetterCompleted from every slot in all
		/// three letter collections; service clients created per request are not touched here.
		/// </summary>
		public void Dispose()
		{
			GeneratedWordsForCrossWord = null;
			GeneratedWordsForScrabble = null;

			foreach (var scrabbleLetter in PlayerScrabbleLetters)
			{
				scrabbleLetter.ValidLetterCompleted -= ValidLetterCompleted;
			}
			
			foreach (var scrabbleLetter in BoardLettersForScrabble)
			{
				scrabbleLetter.ValidLetterCompleted -= ValidLetterCompleted;
			}

			foreach (var scrabbleLetter in LettersForCrossWord)
			{
				scrabbleLetter.ValidLetterCompleted -= ValidLetterCompleted;
			}
		}

		#endregion Implementations
	}
}
