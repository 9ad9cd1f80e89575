/*
 * Swaps a level photo with a fade: SwitchPhoto stores the new sprite and color and fades the
 * current sprite to transparent over 0.5 seconds, then Finish sets the sprite and fades to the
 * stored color.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSLevelSceneSwitchScript : MonoBehaviour {
	protected UISprite m_Sprite;
	
	protected string m_PhotoName;
	protected Color m_Color;
		
	void Awake(){
		m_Sprite = GetComponent<UISprite>();
	}
	
	public void SwitchPhoto(string name,Color color){
		m_PhotoName = name;
		m_Color = color;
		CSFunctionScript.ColorTo(m_Sprite,new Color(m_Sprite.color.r,m_Sprite.color.g,m_Sprite.color.b,0),0.5f,EaseType.EaseOutQuad,Finish,0);
	}

	void Finish(){
		m_Sprite.spriteName = m_PhotoName;
		CSFunctionScript.ColorTo(m_Sprite,m_Color,0.5f,EaseType.EaseOutQuad);
	}
}
