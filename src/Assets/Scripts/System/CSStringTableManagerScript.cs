using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// 字串表: the game's texts, from Resources/StringTable.json, by id or by key
/// </summary>
public class CSStringTableManagerScript
{
	public enum STRING_ID
	{
		BIKINI_MESSAGE = 376,					//{0}: bikini or swimring name
		BIKINI_SWIMRING_MESSAGE = 377,			//{0}: bikini name, {1}: swimring name
		BIKINI_OVER_MESSAGE = 378,				//{0}: bikini or swimring name
		BIKINI_AND_SWIMRING_OVER_MESSAGE = 379,	//{0}: bikini name, {1}: swimring name
		CONNECT_TEXT = 401,
		RETRY_CONNECT = 402,
		CANCEL_CONNECT = 403,
		CONNECTING = 404,
		CONNECT_SUCCESS = 405,
		CONNECT_FAIL = 406,
	}

	protected static Dictionary<string, string> m_Table;
	protected static string m_TableFolder;

	public static string GetString(int id)
	{
		return GetString(id.ToString());
	}

	public static string GetString(STRING_ID id)
	{
		return GetString((int)id);
	}

	/// <summary>
	/// the text of a key; a key not in the table comes back as itself
	/// </summary>
	public static string GetString(string key)
	{
		string text;
		if (key != null && Table().TryGetValue(key, out text))
			return text;

		return key;
	}

	public static bool IsDigits(string text)
	{
		if (string.IsNullOrEmpty(text))
			return false;

		foreach (char c in text)
		{
			if (!char.IsDigit(c))
				return false;
		}
		return true;
	}

	protected static Dictionary<string, string> Table()
	{
		//load once per data folder
		if (m_Table == null || m_TableFolder != EngineHost.DataFolder)
		{
			m_TableFolder = EngineHost.DataFolder;
			m_Table = new Dictionary<string, string>();

			string path = Path.Combine(m_TableFolder ?? string.Empty, "Resources", "StringTable.json");
			if (File.Exists(path))
				m_Table = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
			else
				Debug.LogError("String table not found: " + path);
		}
		return m_Table;
	}
}
