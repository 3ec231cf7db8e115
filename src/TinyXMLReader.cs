using UnityEngine;

/// <summary>
/// Forward-only tag scanner: each Read moves to the next '&lt;' and fills tagName, isOpeningTag
/// and, for opening tags, content.
/// </summary>
public class TinyXmlReader
{
	private string xmlString = string.Empty;
	private int idx;
	public bool isOpeningTag;
	public string tagName = string.Empty;
	public string content = string.Empty;
	
	public TinyXmlReader(string newXmlString)
	{
		xmlString = newXmlString;
	}
	
	private int IndexOf(char _c, int _i)
	{
		for (int i = _i;i<xmlString.Length;i++)
		{
			if (xmlString[i] == _c)
			{
				return i;
			}
		}
		return -1;
	}
	
	public bool Read()
	{
		// Once idx is -1 it stays there, so every later Read returns false.
		if (idx > -1)
			idx = xmlString.IndexOf("<", idx);
		
		
		if (idx == -1)
		{
			return false;
		}
		
		//get the next '>' and the next ' ' after:
		idx++; //Move pointer to the next char after "<"
		int closeIdx = IndexOf('>', idx);
		
		//Space is not 100% necessary ("<content>" version1.0)
		int spaceIdx = IndexOf(' ', idx);
		// The name ends at the first space or '>', so "<a b=1>" gives "a"; attributes are skipped.
		if (spaceIdx == -1 || closeIdx < spaceIdx)
			spaceIdx = closeIdx;
		
		if (closeIdx == -1)
			return false;
		
		// substring till next space
		tagName = xmlString.Substring(idx, spaceIdx-idx);
		
		idx = closeIdx;
		
		if (tagName.StartsWith("/"))
		{
			isOpeningTag = false;
			tagName = tagName.Remove(0,1);
		}
		else
			isOpeningTag = true;
		
		//check if next is opening or closing < to see if no content is availabe
		if (isOpeningTag)
		{
			int nextStartIdx = xmlString.IndexOf("<", idx);
			
			if (nextStartIdx == -1)
			{
				return false;
			}
			// Content is the trimmed text up to the next '<'. Closing tags leave the previous
			// content in place.
			content = xmlString.Substring(idx + 1, nextStartIdx - idx - 1);
			content = content.Trim();
		}
		
		return true;
	}
	
	public bool Read(string endingTag)
	{
		bool successful = Read();
		// Returns false on the matching closing tag, so a while loop over Read(tag) stops there.
		if ((tagName == endingTag) && !isOpeningTag)
			successful = false;
		
		return successful;
	}
}
