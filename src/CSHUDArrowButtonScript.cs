/*
 * Steers while a HUD arrow is held: a press sends m_Direction to the player's sliding input, and a
 * release sends 0.
 */
using UnityEngine;

/// <summary>
/// HUD的左右方向鍵: 按住時轉彎
/// </summary>
public class CSHUDArrowButtonScript : MonoBehaviour 
{
	public int m_Direction;		//-1 左, 1 右

	private void OnPress(bool isPressed)
	{
		GameObject tmpGamePlayer = GameObject.FindGameObjectWithTag("GamePlayer");
		if(tmpGamePlayer == null)
		{
			return;
		}
		
		tmpGamePlayer.GetComponent<CSSlidingScript>().InputControl(isPressed ? m_Direction : 0);
	}
}
