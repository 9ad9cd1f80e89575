/*
 * Animates a trailing-dot label by rewriting it every 20th frame with one to four dots, cycling
 * back to one after four.
 */
using UnityEngine;

/// <summary>
/// 연결 중입니다 류의 메시지 세팅 스크립트
/// </summary>
public class CSConnectServerScript : MonoBehaviour 
{
	public UILabel m_Dot;
	public UILabel m_Text;

	public string m_CHTText;
	public string m_ENGText;

	protected int m_DotCount = 1;
	
	private void Update () 
	{
		if( Time.frameCount % 20 == 0 )
		{
			string dotString = string.Empty;
			for( int index = 0; index < m_DotCount; ++index )
				dotString += ".";
			
			m_Dot.text = dotString;
			
			++m_DotCount;
			if( m_DotCount >= 5 )
				m_DotCount = 1;
        }
	}
}
