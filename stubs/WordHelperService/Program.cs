// Stand-in for the remote WordHelperService, which can't be had here. It self-hosts the service
// side of IWordHelperService at the address that src/ServiceReferences.ClientConfig names and
// answers from Debian's Swedish word list (package wswedish). Start: mono bin/Debug/net48/WordHelperService.exe
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;

namespace WordHelperService
{
	[ServiceContract(Name = "IWordHelperService", Namespace = "http://tempuri.org/")]
	public interface IWordHelperService
	{
		[OperationContract]
		List<string> GetWords(int? wordLength, List<string> letters, List<string> scrabbleLetters, string language);
	}

	public class WordHelperService : IWordHelperService
	{
		private const string ADDRESS = "http://localhost:8733/WordHelperService.svc";

		// The only language: the client always asks for "Svenska".
		private static readonly List<string> Words = File.ReadAllLines("/usr/share/dict/swedish", Encoding.GetEncoding("ISO-8859-1"))
			.Where(word => word.Length > 0 && word.All(char.IsLetter))
			.ToList();

		public List<string> GetWords(int? wordLength, List<string> letters, List<string> scrabbleLetters, string language)
		{
			// No tiles sent is a crossword: there an empty cell takes any letter.
			var tiles = scrabbleLetters.Count == 0 ? null : scrabbleLetters.Where(tile => tile != "").Select(tile => tile.ToLowerInvariant()).ToList();

			return Words.Where(word => (wordLength == null || word.Length == wordLength) && word.Length <= letters.Count && Fits(word, letters, tiles)).ToList();
		}

		/// <summary>
		/// Each board cell that holds a letter must match; each other position takes one of the
		/// tiles (that letter, else a blank), or, in a crossword (no tiles), any letter.
		/// </summary>
		private static bool Fits(string word, List<string> letters, List<string> allTiles)
		{
			var tiles = allTiles == null ? null : new List<string>(allTiles);
			var tilesTaken = 0;

			for (int i = 0; i < word.Length; i++)
			{
				var letter = char.ToLowerInvariant(word[i]).ToString();

				if (letters[i] != "")
				{
					if (letters[i].ToLowerInvariant() != letter)
					{
						return false;
					}
				}
				else if (tiles != null)
				{
					if (!tiles.Remove(letter) && !tiles.Remove(" "))
					{
						return false;
					}

					tilesTaken++;
				}
			}

			return tiles == null || tilesTaken > 0;
		}

		public static void Main()
		{
			using (var host = new ServiceHost(typeof(WordHelperService), new Uri(ADDRESS)))
			{
				// Exact: listen on localhost alone, not on every address.
				host.AddServiceEndpoint(typeof(IWordHelperService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
				host.Open();
				Console.WriteLine("WordHelperService stand-in listening on " + ADDRESS + " with " + Words.Count + " words");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
