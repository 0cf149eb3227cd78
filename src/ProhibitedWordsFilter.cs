/*
 * Keeps a character trie of banned words and uses it to detect or mask them in text, uppercasing
 * both stored words and input so matching ignores case. AddProhibitedWords walks the trie from the
 * shared root, creating nodes as needed and flagging the last one as a word end. Filter and
 * CheckWord try each start position in turn and ask Match for the longest stored word beginning
 * there.
 */
using UnityEngine;
using System.Collections;
using System;

public class ProhibitedWordsFilter 
{
	public class WordFilterData
	{
		private ProhibitedWordsNode root_data	= new ProhibitedWordsNode();
		
		public WordFilterData()
		{
			
		}

		public ProhibitedWordsNode Root()
		{
			return root_data;
		}
	}

	private WordFilterData root	= new WordFilterData();

	public ProhibitedWordsFilter()
	{
		
	}

	public void AddProhibitedWords(string _prohibited_words)
	{
		if (string.IsNullOrEmpty(_prohibited_words)) 
		{
			return;
		}

		string converted_words	= ConvertWords(_prohibited_words);
		
		ProhibitedWordsNode temp_node	= root.Root();
		for (int i = 0; i < converted_words.Length; i++) 
		{
			if (temp_node == null) continue;
			
			temp_node	= temp_node.AddChild(converted_words[i]);
		}

		if (temp_node != null)
		{
			// Only the final character's node is flagged, so a prefix is not a word unless added
			// itself; "AB" and "ABC" can both be words.
			temp_node.isNode	= true;
		}
	}

	// ÎπÑÏÜçÏñ¥ Ï≤¥ÌÅ¨ Î∞è ÎåÄÏ≤¥
	public string Filter(string _text)
	{
		string result	= _text;

		string converted_text	= ConvertWords(_text);
		int finded_pos			= 0;
		while ( finded_pos < converted_text.Length )
		{
			// Example: with "AB" and "ABC" stored, "xabcd" becomes "XABCD"; position 0 matches 0
			// and advances by one, position 1 matches 3, so characters 1 to 3 of the original text
			// become '*' and the scan resumes at 4.
			int finded_match_size	= Match(converted_text.Substring(finded_pos, converted_text.Length - finded_pos));
			if (finded_match_size > 0) 
			{
				result			= Replace(result.ToCharArray(), finded_pos, finded_match_size);
				finded_pos		+= finded_match_size;
			}
			else
			{
				++finded_pos;
			}
		}

		return result;
	}

	public bool CheckWord(string _text)
	{
		bool result	= false;
		string converted_text	= ConvertWords(_text);

		for (int i = 0; i < converted_text.Length; i++)
		{
			int finded_match_size	= Match(converted_text.Substring(i, converted_text.Length - i));
			if (finded_match_size > 0) 
			{
				result	= true;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Follows the text's leading characters down from the root, remembering the length at the
	/// deepest word-end node passed; it stops at the first character with no child and returns that
	/// longest match, or 0.
	/// </summary>
	private int Match(string _text)
	{
		ProhibitedWordsNode node	= root.Root();

		int length					= 0;
		for (int i = 0; i < _text.Length; i++)
		{
			node					= node.FindChild(_text[i]);
			if (node == null)
			{
				return length;
			}

			if (node.isNode == true)
			{
				length				= i+1;
			}
		}

		return length;
	}

	private string Replace(char[] _arrChar, int _start, int _count)
	{
		for (int i = _start; i < (_start + _count); i++)
		{
			_arrChar[i] = (char)'*';
		}

		return new string(_arrChar);
	}

	private string ConvertWords(string _text)
	{
		return _text.ToUpper();
	}
}

public class ProhibitedWordsNode
{
	private Hashtable hash_table	= new Hashtable();

	public ProhibitedWordsNode()
	{
		
	}

	public bool isNode
	{
		get;
		set;
	}

	public ProhibitedWordsNode AddChild(char _ch)
	{
		ProhibitedWordsNode result	= FindChild(_ch);
		if (result == null)
		{
			result	= new ProhibitedWordsNode();
			hash_table.Add(_ch, result);
		}

		return result;
	}

	public ProhibitedWordsNode FindChild(char _ch)
	{
		if (hash_table.ContainsKey(_ch))
		{
			return (ProhibitedWordsNode)hash_table[_ch];
		}

		return null;
	}
}
