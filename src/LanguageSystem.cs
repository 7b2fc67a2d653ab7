using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Reads the Resources text file "LanguageSystem". Each language block opens with a line holding
/// &lt;xx&gt;, and each entry is a line containing [KEY] and a quoted value.
/// </summary>
public class LanguageSystem : MonoBehaviour
{
	
	private string[] LinesS;
	private List<string> Languages = new List<string> ();
	private List<string> Lines = new List<string> ();
	private List<int> Ranking = new List<int> ();
	private string LangSystemPath = "LanguageSystem";
	private int blockStart;
	private int blockEnd;
	private static int WordCount = 34;
	private string NewWord;
	private string availableLang;
	
	private void Awake()
	{
		// Read to Txt file which given in resources file
		TextAsset LanguageSystem = Resources.Load (LangSystemPath) as TextAsset;
		
		// Split file by "new line" command
		LinesS = LanguageSystem.text.Split (new char[] {
			'\n'
		});
			
		// In addition every commands add to Lines list
		foreach (string line in LinesS) {
			Lines.Add (line);
		}
			
		// Search all capsuled brackets with regular expression
		string input = LanguageSystem.text;
		// Matches two or three characters between angle brackets. The order of matches gives each
		// language's block index.
		string pattern = "<..?.>";
		Regex rgx = new Regex (pattern);
		MatchCollection matches = rgx.Matches (input);
			
		foreach (Match match in matches) {
			string newdata = match.Value;
			newdata=newdata.Replace("<", string.Empty);
			newdata=newdata.Replace(">", string.Empty);
			Languages.Add(newdata);
		}

		for (int i=0; i<Languages.Count; i++) {

			foreach (string line in Lines) {
				
				if (line.Contains ("<" + Languages [i] + ">")) {
					Ranking.Add (Lines.IndexOf (line));
				}
			}				
		}
		

		Init ();
	}


	void Init()
	{
		availableLang = PlayerPrefs.GetString ("selectedLang");

		foreach (string Lang in Languages) {
				
			if (Lang == availableLang) {
				
				// Each block is assumed to be WordCount+2 lines long. For block k, blockStart = k*36
				// and blockEnd = blockStart+35, so k=1 reads lines 37 to 70. If no language matches,
				// the previous blockStart and blockEnd are kept, and both start at 0.
				blockStart = Languages.IndexOf (Lang) * (WordCount + 2);      // 34 Words + 1 Command +2 (Including Brackets {} )
				blockEnd = blockStart + WordCount + 1;
				}
		}
			
		}

	public string takeData(string word)
		{
		
		// Init runs on every lookup, so a language saved to PlayerPrefs takes effect without a
		// reload.
		Init();
		NewWord = string.Empty;

		foreach (string line in Lines) {
				
			if (line.Contains (("[" + word + "]"))) {
				
				CalculateData (word);
			}
		}

		return NewWord;
	}


	// Analyze the Txt file and take the value what we need
	
	private void CalculateData(string value) {
		foreach (string line in Lines) {
				
			if (line.Contains (("[" + value + "]"))) {
					
				int index = Lines.IndexOf (line, blockStart + 1);
					
				if (index > blockStart && index < blockEnd) {
						
					string targetString = Lines [index];
						
					// Takes the text between the first and last double quote on the line, so
					// [GARAGE] "Garage" gives Garage.
					NewWord = targetString.Substring (targetString.IndexOf ("\"") + 1, targetString.LastIndexOf ("\"") - targetString.IndexOf ("\"") - 1);
					}
				}
			}
		}
	}
