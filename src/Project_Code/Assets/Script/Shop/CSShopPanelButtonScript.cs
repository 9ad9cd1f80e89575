/*
 * Turns a shop tab click into a Switch message to m_IvokeObjet, taking the tab keyword from this
 * object's own name. It then plays the click sound and a click sprite effect sized from
 * CSGlobalDefineScript.m_UIButtonClickEffectSize.
 */
using UnityEngine;

public class CSShopPanelButtonScript : MonoBehaviour 
{
	public GameObject m_IvokeObjet;
	
	void OnClick()
	{
		// Names are matched by substring in this order, so a name holding two keywords goes to the
		// first. The Girl button sends Angel and Piggy sends IAP. A name with no keyword sends
		// nothing but still plays the sound and effect.
		if(gameObject.name.Contains("Bikini"))
		{
			if(m_IvokeObjet)m_IvokeObjet.SendMessage("Switch", "Bikini", SendMessageOptions.DontRequireReceiver);
		}
		else if(gameObject.name.Contains("Girl"))
		{
			if(m_IvokeObjet)m_IvokeObjet.SendMessage("Switch", "Angel", SendMessageOptions.DontRequireReceiver);
		}
		else if(gameObject.name.Contains("Item"))
		{
			if(m_IvokeObjet)m_IvokeObjet.SendMessage("Switch", "Item", SendMessageOptions.DontRequireReceiver);
		}
		else if(gameObject.name.Contains("Scene"))
		{
			if(m_IvokeObjet)m_IvokeObjet.SendMessage("Switch", "Scene", SendMessageOptions.DontRequireReceiver);
		}
		else if(gameObject.name.Contains("Piggy"))
		{
			if(m_IvokeObjet)m_IvokeObjet.SendMessage("Switch", "IAP", SendMessageOptions.DontRequireReceiver);				
		}
		
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
		
		GameObject buttonClickEffect = CSEffectManagerScript.PlaySprite((int)CSGlobalDefineScript.HTSPRITE_EFFECT.UIBUTTONCLICK, transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_2D);
		
		HTSpriteSheet sheet = buttonClickEffect.GetComponent<HTSpriteSheet>();
		// Without an HTSpriteSheet on the effect, its start and end sizes are left as they were.
		if(sheet)
		{
			sheet.sizeStart = CSGlobalDefineScript.m_UIButtonClickEffectSize;
			sheet.sizeEnd = CSGlobalDefineScript.m_UIButtonClickEffectSize;
		}
	}
}
