using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of the table managers. A table is UTF-8 text: one row a line, cells split on tabs. A
/// leading "!/assets/" (the StreamingAssets folder inside an Android package) stands for the
/// StreamingAssets folder.
/// </summary>
public class TxtDataReader {

	public List<List<string>> ReaderData(string path, bool isSkipHead)
	{
		if(path.StartsWith("!/assets/"))
		{
			path = Application.streamingAssetsPath + "/" + path.Substring("!/assets/".Length);
		}
		List<List<string>> results = new List<List<string>>();
		string[] lines = File.ReadAllText(path).Split('\n');
		// With isSkipHead the first line, the column names, is not a row.
		for(int i = isSkipHead ? 1 : 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if(line.Trim().Length == 0)
			{
				continue;
			}
			results.Add(new List<string>(line.Split('\t')));
		}
		return results;
	}
}
