/*
 * Plays sound effects and music through two AudioSources on one object that survives scene loads;
 * CheckSource creates that object on first use. Every enum overload calls PlaySound(int), which
 * loads a clip from Resources/Sound named after the SOUND value. PlayMusic loads from
 * Resources/Music in the same way. PlayMusic records a request even while music is off, so
 * EnableMusic(true) can play it later.
 */
using UnityEngine;

/// <summary>
/// 音效管理: sound effects by CSGlobalDefineScript.SOUND index, music by CSGlobalDefineScript.MUSIC index
/// </summary>
public class CSAudioManager
{
	/// <summary>
	/// Each value is a SOUND index cast to int, so names in these enums can share one clip.
	/// </summary>
	public enum AUDIO_NAME
	{
		BUTTON_CLICK = (int)CSGlobalDefineScript.SOUND.BUTTON_CLICK,
		START_GAME = (int)CSGlobalDefineScript.SOUND.STARTGAME,
		SELECT_ANGEL01 = (int)CSGlobalDefineScript.SOUND.ANGEL01_SELECT,
		SELECT_ANGEL02 = (int)CSGlobalDefineScript.SOUND.ANGEL02_SELECT,
		SELECT_ANGEL03 = (int)CSGlobalDefineScript.SOUND.ANGEL03_SELECT,
	}

	public enum SOUNDIDX
	{
		CLICKSOUND = (int)CSGlobalDefineScript.SOUND.BUTTON_CLICK,
	}

	public enum LIST_GLOBAL
	{
		BUTTON_CLICK = (int)CSGlobalDefineScript.SOUND.BUTTON_CLICK,
	}

	public enum SOUND_TYPE
	{
		CameraShutter = (int)CSGlobalDefineScript.SOUND.CAMERA_SHOT,
	}

	public enum SOUNDFX_TYPE
	{
		SELECT = (int)CSGlobalDefineScript.SOUND.BUTTON_CLICK,
		FAIL = (int)CSGlobalDefineScript.SOUND.PANEL_CLOSE,		//refused tap
	}

	//last music played (-1: none, also when stopped)
	public static int m_LastMusic = -1;

	protected static bool m_SoundOn = true;
	protected static bool m_MusicOn = true;
	protected static int m_MusicIndex = -1;
	protected static bool m_MusicLoop = true;
	protected static AudioSource m_SoundSource;
	protected static AudioSource m_MusicSource;

	public static void PlaySound(int index)
	{
		if (!m_SoundOn)
			return;

		CheckSource();
		// All effects share one source, so a new effect cuts off the one playing.
		m_SoundSource.Stop();
		m_SoundSource.clip = Resources.Load("Sound/" + ((CSGlobalDefineScript.SOUND)index).ToString(), typeof(AudioClip)) as AudioClip;
		m_SoundSource.Play();
	}

	public static void PlaySound(CSGlobalDefineScript.SOUND sound, Vector3 position)
	{
		CheckSource();
		// This moves the shared source, so the position also holds for later effects.
		m_SoundSource.transform.position = position;
		PlaySound((int)sound);
	}

	public static void PlaySound(AUDIO_NAME sound)
	{
		PlaySound((int)sound);
	}

	public static void PlaySound(SOUNDIDX sound)
	{
		PlaySound((int)sound);
	}

	public static void PlaySound(LIST_GLOBAL sound)
	{
		PlaySound((int)sound);
	}

	public static void PlaySound(SOUND_TYPE sound)
	{
		PlaySound((int)sound);
	}

	/// <summary>
	/// plays music index; a track already playing goes on unless restart
	/// </summary>
	public static void PlayMusic(int index, bool restart, bool loop)
	{
		// Without restart, asking for the track already playing does nothing; after a stop
		// m_LastMusic is -1, so the same index plays again.
		if (!restart && index == m_LastMusic)
			return;

		m_MusicIndex = index;
		m_MusicLoop = loop;
		// With music off, the request is kept for EnableMusic, but nothing plays and m_LastMusic
		// is left as it was.
		if (!m_MusicOn)
			return;

		CheckSource();
		m_MusicSource.Stop();
		m_MusicSource.clip = Resources.Load("Music/" + ((CSGlobalDefineScript.MUSIC)index).ToString(), typeof(AudioClip)) as AudioClip;
		m_MusicSource.loop = loop;
		m_MusicSource.Play();
		m_LastMusic = index;
	}

	public static void EnableSound(bool enable)
	{
		m_SoundOn = enable;
		if (!enable && m_SoundSource != null)
			m_SoundSource.Stop();
	}

	/// <summary>
	/// off stops the music, on plays again the music last asked for
	/// </summary>
	public static void EnableMusic(bool enable)
	{
		m_MusicOn = enable;
		if (!enable)
		{
			if (m_MusicSource != null)
				m_MusicSource.Stop();
			// Reset here so that turning music back on passes PlayMusic's same-track check.
			m_LastMusic = -1;
		}
		else if (m_MusicIndex >= 0)
		{
			PlayMusic(m_MusicIndex, false, m_MusicLoop);
		}
	}

	/// <summary>
	/// the audio sources, made on demand
	/// </summary>
	protected static void CheckSource()
	{
		// If either source is missing, a new object with both sources is created.
		if (m_SoundSource == null || m_MusicSource == null)
		{
			GameObject audioObject = new GameObject("CSAudioManager");
			GameObject.DontDestroyOnLoad(audioObject);
			m_SoundSource = audioObject.AddComponent<AudioSource>();
			m_MusicSource = audioObject.AddComponent<AudioSource>();
		}
	}
}
