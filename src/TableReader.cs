using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads one table file: tab-separated text, one row a line. Blank lines and lines that start
/// with '#' (column notes) are skipped. Files come from Resources/ (path/file), or in patch mode
/// from the asset bundle named by path (the "tbl" bundle holds the same files).
/// </summary>
public class TableReader
{
	private string[] lines;
	private int cursor;

	public string name { get; private set; }

	/// <summary>
	/// Opens a text asset of Resources/ by its whole path (e.g. "AppStringTBL").
	/// </summary>
	public bool Open(string path, bool res)
	{
		name = path;
		return SetText(LoadText(path, null, true));
	}

	/// <summary>
	/// Opens path/file. res true reads Resources/ always; otherwise patch mode reads the bundle.
	/// </summary>
	public bool Open(string path, string file, bool res = false)
	{
		name = string.IsNullOrEmpty(path) ? file : path + "/" + file;
		return SetText(LoadText(path, file, res));
	}

	public bool ReadLine(out string[] cells)
	{
		cells = null;
		if (lines == null)
			return false;

		while (cursor < lines.Length)
		{
			string line = lines[cursor++].TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#' || line.Trim().Length == 0)
				continue;

			cells = line.Split('\t');
			return true;
		}
		return false;
	}

	/// <summary>The next row as one line, for tables that keep one value a line (StadiumOptionColorTBL).</summary>
	public bool ReadLine(out string line)
	{
		string[] cells;
		bool ok = ReadLine(out cells);
		line = ok ? string.Join("\t", cells) : null;
		return ok;
	}

	public void Close()
	{
		lines = null;
		cursor = 0;
	}

	static string LoadText(string path, string file, bool res)
	{
		TextAsset asset = null;
		if (file == null)
		{
			asset = Resources.Load<TextAsset>(path);
		}
		else
		{
			// The bundle named by path ("tbl") is opened once and kept; without it the file comes
			// from Resources.
			if (!res && Config.isPatchMode && AssetLoader.LoadAssetBundle(path.ToLowerInvariant(), true))
				asset = AssetLoader.LoadAsset<TextAsset>(path, file);
			if (asset == null)
				asset = Resources.Load<TextAsset>(string.IsNullOrEmpty(path) ? file : path + "/" + file);
		}
		return asset != null ? asset.text : null;
	}

	bool SetText(string text)
	{
		cursor = 0;
		if (text == null)
		{
			lines = null;
			Debug.LogErrorFormat("[TBL] {0} : file open failed!", name);
			return false;
		}

		if (text.Length > 0 && text[0] == '\uFEFF')
			text = text.Substring(1);
		lines = text.Split('\n');
		return true;
	}
}
