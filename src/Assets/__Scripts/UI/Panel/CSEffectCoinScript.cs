/*
 * Flies a pooled coin sprite from a start point to an end point. PlayCoinToPool sets the start and
 * a random initial heading; each frame the heading bends toward the target. Within 10 units of the
 * end, the coin is handed back to the panel controller.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSEffectCoinScript : MonoBehaviour
{
	public UISprite m_Sprite;
	public CSEffectPanelContorlScript m_EffectPanelContorlScript;
	public float m_Speed = 10.0f;
	
	protected Vector3 m_EndPoint;
	protected Vector3 m_MoveDir;
	
	private void Update()
	{
		Vector3 dir = m_EndPoint - m_Sprite.transform.localPosition;
		if( dir.magnitude <= 10.0f )
		{
			m_EffectPanelContorlScript.RestoreCoin( m_Sprite );
		}
		else
		{
			dir.Normalize();
			// Heading turn per frame is deltaTime·speed·0.6, e.g. 1/60·10·0.6 = 0.1; the step is
			// m_Speed units per frame.
			m_MoveDir = Vector3.Slerp( m_MoveDir, dir, Time.deltaTime*m_Speed*0.6f );
			m_Sprite.transform.localPosition += m_MoveDir*m_Speed;
		}
	}
	
	public void PlayCoinToPool( Vector3 start, Vector3 end )
	{
		m_Sprite.color = Color.white;
		m_Sprite.transform.localPosition = start;
		
		m_EndPoint = end;
		m_MoveDir = new Vector3( Random.Range( -1.0f, 1.0f ), Random.Range( -1.0f, 1.0f ), 0f );
		m_MoveDir.Normalize();
	}
}
