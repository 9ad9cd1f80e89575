using UnityEngine;
using System.Collections;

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

	protected static Hashtable m_Table;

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
		if (key != null && Table().ContainsKey(key))
			return Table()[key].ToString();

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

	protected static Hashtable Table()
	{
		//load once
		if (m_Table == null)
		{
			TextAsset asset = Resources.Load("StringTable", typeof(TextAsset)) as TextAsset;
			if (asset != null)
				m_Table = MiniJSON.jsonDecode(asset.text) as Hashtable;
			if (m_Table == null)
				m_Table = new Hashtable();
		}
		return m_Table;
	}
}
