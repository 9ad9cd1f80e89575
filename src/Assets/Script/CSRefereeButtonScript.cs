/*
 * Shows one referee's portrait, ring, dialog frame and text with fade effects. A click sends
 * InitialReferee with this button's referee type to the current panel. Initial fills the sprites
 * and labels from the database and fades them in. Disable fades them out and deactivates the
 * object once the head's fade ends. Both kill running tweens on each sprite before starting new
 * ones, so a new fade does not compete with an unfinished one.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSRefereeButtonScript : MonoBehaviour {
	public CSGlobalDefineScript.REFEREE_TYPE m_RefereeType;
	
	public UISprite m_RefereeHead;
	public UISprite m_RefereeRing;
	public UISprite m_RefereeRingFrame;
	public UILabel m_RefereeName;
	public UILabel m_RefereeDesc;
	public UISprite m_DialogFrame;
	
	private void OnClick(){
		// No message is sent when no panel is current.
		if(CSPanelControllerScript.CurrentPanel != null) CSPanelControllerScript.CurrentPanel.SendMessage("InitialReferee",m_RefereeType,SendMessageOptions.DontRequireReceiver);
	}
	
	private void Initial(CSGlobalDefineScript.REFEREE_TYPE type){
		m_RefereeType = type;
		
		CSDataBaseScript.CSRefereeData data = CSDataBaseScript.GetInstance().GetRefereeData(type);
		if(data == null){
			return;
		}
		
		m_RefereeHead.spriteName = data.m_RefereePhotoName;
		// Scales the head to the inner size of its atlas sprite, so each portrait keeps its own
		// dimensions.
		m_RefereeHead.transform.localScale = new Vector3(m_RefereeHead.GetAtlasSprite().inner.width,m_RefereeHead.GetAtlasSprite().inner.height,0);

		m_RefereeName.text = data.m_RefereeNameCHT + ":";
		m_RefereeDesc.text = data.m_RefereeDescCHT;
		
		// Referee types not listed here keep whatever ring color was set before.
		if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_LULUFAN){
			m_RefereeRing.color = new Color(1,0,17f / 255,1);
		}else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA){
			m_RefereeRing.color = new Color(87f/255,219f/255,16f/255,1);
		}else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_KIMTAOTI){
			m_RefereeRing.color = new Color(0,155f/255,1,1);
		}else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_SEANSEAN){
			m_RefereeRing.color = new Color(1,242f / 255,0,1);
		}else if(type == CSGlobalDefineScript.REFEREE_TYPE.REFEREE_YUZONE){
			m_RefereeRing.color = new Color(0,155f/255,1,1);
		}
		
		// 圖示特效
		HOTween.Kill(m_RefereeHead);
		m_RefereeHead.color = new Color(1,1,1,0);
		CSFunctionScript.ColorTo(m_RefereeHead,Color.white,0.75f,EaseType.EaseOutSine);
		
		HOTween.Kill(m_RefereeRingFrame);
		m_RefereeRingFrame.color = new Color(1,1,1,0);
		CSFunctionScript.ColorTo(m_RefereeRingFrame,Color.white,0.75f,EaseType.EaseOutSine);
		
		HOTween.Kill(m_RefereeRing);
		// Only the alpha is zeroed so the ring keeps the color chosen above; the tween target
		// reads those same RGB values and sets alpha to 1.
		m_RefereeRing.color = new Color(m_RefereeRing.color.r,m_RefereeRing.color.g,m_RefereeRing.color.b,0);
		CSFunctionScript.ColorTo(m_RefereeRing,new Color(m_RefereeRing.color.r,m_RefereeRing.color.g,m_RefereeRing.color.b,1),0.75f,EaseType.EaseOutSine);
		
		HOTween.Kill(m_DialogFrame);
		m_DialogFrame.color = new Color(1,1,1,0);
		CSFunctionScript.ColorTo(m_DialogFrame,new Color(1,1,1,1),0.75f,EaseType.EaseOutSine);	
		
		m_RefereeName.gameObject.SetActiveRecursively(true);
		m_RefereeDesc.gameObject.SetActiveRecursively(true);
	}
	
	private void Disable(){
		
		HOTween.Kill(m_RefereeHead);
		// Only the head's fade carries the FadeOutFinish callback, so the object deactivates after
		// 0.75 seconds; the labels below are hidden at once.
		CSFunctionScript.ColorTo(m_RefereeHead,new Color(1,1,1,0),0.75f,EaseType.EaseOutSine,FadeOutFinish,0,false);
		
		HOTween.Kill(m_RefereeRing);
		CSFunctionScript.ColorTo(m_RefereeRing,new Color(m_RefereeRing.color.r,m_RefereeRing.color.g,m_RefereeRing.color.b,0),0.75f,EaseType.EaseOutSine,null,0,false);
		
		HOTween.Kill(m_RefereeRingFrame);
		CSFunctionScript.ColorTo(m_RefereeRingFrame,new Color(1,1,1,0),0.75f,EaseType.EaseOutSine,null,0,false);
		
		HOTween.Kill(m_DialogFrame);
		CSFunctionScript.ColorTo(m_DialogFrame,new Color(1,1,1,0),0.75f,EaseType.EaseOutSine,null,0,false);
		
		m_RefereeName.gameObject.SetActiveRecursively(false);
		m_RefereeDesc.gameObject.SetActiveRecursively(false);
	}
	
	private void FadeOutFinish(){
		this.gameObject.SetActiveRecursively(false);
	}
}
