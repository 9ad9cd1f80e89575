/// <summary>
/// sound indices (CSGlobalDefineScript.SOUND) of the UI, for CSAudioManager.PlaySound
/// </summary>
public class CSAudioInformationTable
{
	public const int BUTTON = (int)CSGlobalDefineScript.SOUND.BUTTON_CLICK;
	public const int COIN_SCORE = (int)CSGlobalDefineScript.SOUND.ADD_COIN;
}
