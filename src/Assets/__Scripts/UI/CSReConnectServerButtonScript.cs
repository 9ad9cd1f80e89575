using UnityEngine;

/// <summary>
/// 시도 / 취소 버튼 클릭 이벤트 스크립트
/// </summary>
public class CSReConnectServerButtonScript : MonoBehaviour 
{
	public CSReConnectServerScript m_reConnectServerScript;

	public BUTTON_TYPE m_type;
	
	/// <summary>
	/// Plays the button sound first, then retries or closes the popup according to m_type. Any
	/// other value only plays the sound.
	/// </summary>
	private void OnClick ()
	{
        CSAudioManager.PlaySound( CSAudioInformationTable.BUTTON );
		if( m_type == BUTTON_TYPE.TRYANGIN )
		{
			m_reConnectServerScript.ConnectServer();
		}
		else if( m_type == BUTTON_TYPE.CANCEL )
		{
			m_reConnectServerScript.CancelConnectServer();
		}
	}
	
	public enum BUTTON_TYPE
	{
		TRYANGIN = 0, //다시 시도
		CANCEL, //취소
	};
}
