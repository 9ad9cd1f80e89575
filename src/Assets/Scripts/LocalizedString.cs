/*
 * Reports traditional Chinese when the device language is Chinese, and English for every other
 * language.
 */
using UnityEngine;

/// <summary>
/// language of the device
/// </summary>
public class LocalizedString
{
	public enum LANGUAGE
	{
		ENGLISH = 0,
		CHINESE_CHT,
	}

	public static LANGUAGE Language
	{
		get
		{
			if (Application.systemLanguage == SystemLanguage.Chinese)
				return LANGUAGE.CHINESE_CHT;

			return LANGUAGE.ENGLISH;
		}
	}
}
