/*
 * Calls the string table and the audio manager directly. It covers string lookups by enum, by
 * number and by key, the digit check, and how the saved sound and music options gate playback.
 */
using UnityEngine;
using Xunit;

// The game types that were missing and are written in full: the string table and the audio manager.
public class GameTypesTests : GameTest
{
	[Fact]
	public void StringsComeByIdByEnumAndByKeyAndAMissingKeyComesBackAsItself()
	{
		Assert.Equal("Connection failed.", CSStringTableManagerScript.GetString(CSStringTableManagerScript.STRING_ID.CONNECT_FAIL));
		// 406 gives the same text as the CONNECT_FAIL enum; an unknown key comes back unchanged.
		Assert.Equal("Connection failed.", CSStringTableManagerScript.GetString(406));
		Assert.Equal("NO_SUCH_KEY", CSStringTableManagerScript.GetString("NO_SUCH_KEY"));
		Assert.True(CSStringTableManagerScript.IsDigits("0123"));
		Assert.False(CSStringTableManagerScript.IsDigits("12a"));
	}

	[Fact]
	public void TheSavedOptionsMuteSoundAndMusicAndTurningThemOnPlaysTheMusicAgain()
	{
		PlayerPrefs.SetInt("Sound Enable", 0);
		PlayerPrefs.SetInt("Music Enable", 0);
		// The options take effect through SettingLoad, which runs after both keys are written.
		CSSaveDataScript.SettingLoad();
		CSAudioManager.PlayMusic((int)CSGlobalDefineScript.MUSIC.MAIN_THEME, true, true);
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
		Assert.Null(Sound());
		// With music off, the theme request is not recorded: the last music stays -1.
		Assert.Equal(-1, CSAudioManager.m_LastMusic);

		PlayerPrefs.SetInt("Sound Enable", 1);
		PlayerPrefs.SetInt("Music Enable", 1);
		CSSaveDataScript.SettingLoad();
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
		Assert.Equal("BUTTON_CLICK", Sound());
		// The main theme comes back with no new PlayMusic call; turning music on through
		// SettingLoad is enough.
		Assert.Equal((int)CSGlobalDefineScript.MUSIC.MAIN_THEME, CSAudioManager.m_LastMusic);
	}
}
