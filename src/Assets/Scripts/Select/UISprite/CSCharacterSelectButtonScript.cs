/*
 * Drives the character select menu's tab buttons. ANGEL starts highlighted. Any other non-PLAY
 * button sends MiniButtonMove to m_UIRoot and takes the highlight from the static m_CurrentScript:
 * the old one reverts to UIFRAME and slides 15 units left, and the new one shows UIGOUPBK and
 * slides 15 units right. It also advances tutorial steps. PLAY requires both items, sends
 * MaxButtonMove and enables Update. After 0.4 seconds Update starts a 2 second fade-in whose
 * callback FadeInFinish switches to gameplay and destroys the menus.
 */
using UnityEngine;

public class CSCharacterSelectButtonScript : MonoBehaviour
{
	public enum CHARACTERBUTTON_TYPE
	{
		ANGEL = 0,
		BIKINI,
		ITEM,
		PLAY,
		SWIMRING,
		/// <summary>
		/// MAX equals the count of the five values above it.
		/// </summary>
		MAX = 5,
	}
	
	public CHARACTERBUTTON_TYPE m_ButtonType = CHARACTERBUTTON_TYPE.ANGEL;
	public GameObject m_UIRoot;
	
	public UISprite m_Background;
	
	protected float m_DelayTime = 0.0f;
	/// <summary>
	/// This is static, so a PLAY press blocks clicks on every button until its delayed fade has
	/// started.
	/// </summary>
	protected static bool m_IsFade = false;
	protected static CSCharacterSelectButtonScript m_CurrentScript;
	
	void 	Start()
	{
		// Update stays off until a PLAY click records m_DelayTime and enables it.
		enabled = false;
				
		if(m_ButtonType == CHARACTERBUTTON_TYPE.ANGEL)
		{
			m_Background.spriteName = "UIGOUPBK";
			Transform trans = m_Background.transform;
			CSFunctionScript.LocalMoveTo(trans, trans.localPosition + new Vector3(15, 0, 0), 0.75f, Holoville.HOTween.EaseType.EaseOutQuart);
			m_CurrentScript = this;
		}
		else
		{
			if(m_Background != null)
				m_Background.spriteName = "UIFRAME";
		}
	}
	
	void 	Update()
	{
		// For example, a click at 10.0 s fires on the first frame at or after 10.4 s, then
		// disables Update so the fade starts once.
		if(Time.time - m_DelayTime >= 0.4f)
		{
			enabled = false;
			if(m_ButtonType == CHARACTERBUTTON_TYPE.PLAY)
			{
				CSFadeUIScript.Instance.SetActiveRecursively(true);
				CSFadeUIScript.CallFadeIn(FadeInFinish, 2.0f);
				
				//audio
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.START_GAME);
				CSCallSubPanelScript.m_IsGoToGamePlay = true;
			}
			
			m_IsFade = false;
		}
	}
	
	
	void 	OnClick()
	{
		// Clicks are ignored while a PLAY launch is pending, while any fade runs, or when this
		// button is already the menu's current one.
		if(m_IsFade || CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE || CSCharacterSelectMenuControlScript.m_CurrentButtonType == m_ButtonType)
			return;
		
		//audio
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.BUTTON_CLICK);
		
		if(m_ButtonType == CHARACTERBUTTON_TYPE.PLAY)
		{
			CSItemOverControlScript.ITEMOVER_TYPE itemover = CSItemOverControlScript.IsItemOver();
			// Only ITEMBOTHHAVE proceeds. Any other result shows a notification with string 375
			// and leaves the menu unchanged.
			if(itemover != CSItemOverControlScript.ITEMOVER_TYPE.ITEMBOTHHAVE)
			{
				GameObject nobj = CSPanelControllerScript.ShowNotification();
				nobj.SendMessage("Show", CSStringTableManagerScript.GetString(375), SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				CSPanelControllerScript.HideSubPanel();
				if(m_UIRoot)
					m_UIRoot.SendMessage("MaxButtonMove", m_ButtonType, SendMessageOptions.DontRequireReceiver);
				m_DelayTime = Time.time;
				enabled = true;
				
				m_IsFade = true;
				
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN;
					CSTutorialStepScript.ChangeStep(true);
					
					//flurry logging
					CSDataBaseScript.CSRefereeData refer = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
					CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
					Debug.Log("refer type:"+refer.m_Prefer);
					Debug.Log("bikini art value:"+data.m_BikiniArtValue+" , createive value:"+data.m_BikiniCreativeValue+" , moe value:"+data.m_BikiniMoeValue+" , sexy value:"+data.m_BikiniSexyValue);
	
					CSGlobalDefineScript.ATTRIBUTE_TYPE bikiniattribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.ART;
					// An attribute wins only if it strictly exceeds the other three. Ties keep
					// ART; for example art 3, sexy 3, moe 1 and creative 0 gives ART.
					if(data.m_BikiniArtValue > data.m_BikiniCreativeValue && data.m_BikiniArtValue > data.m_BikiniMoeValue && data.m_BikiniArtValue > data.m_BikiniSexyValue)
						bikiniattribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.ART;
					else if(data.m_BikiniCreativeValue > data.m_BikiniArtValue && data.m_BikiniCreativeValue > data.m_BikiniMoeValue && data.m_BikiniCreativeValue > data.m_BikiniSexyValue)
						bikiniattribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE;
					else if(data.m_BikiniMoeValue > data.m_BikiniArtValue && data.m_BikiniMoeValue > data.m_BikiniCreativeValue && data.m_BikiniMoeValue > data.m_BikiniSexyValue)
						bikiniattribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE;
					else if(data.m_BikiniSexyValue > data.m_BikiniArtValue && data.m_BikiniSexyValue > data.m_BikiniCreativeValue && data.m_BikiniSexyValue > data.m_BikiniMoeValue)
						bikiniattribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY;
						
					// Logs whether the referee's preferred attribute matches the bikini's dominant
					// one.
					CSFlurryEventHandler.Instance.SwimSuit_Used((int)CSSelectScript.m_SelectBikini.m_BikiniType, refer.m_Prefer == bikiniattribute);
					CSFlurryEventHandler.Instance.SwimRing_Used((int)CSSelectScript.m_SelectSwimring.m_SwimringType);
				}
				else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2)
				{
					// The PLAY_LV2 step ends the tutorial without changing step highlighting,
					// unlike the other transitions here that pass true.
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER;
					CSTutorialStepScript.ChangeStep(false);
					CSFlurryEventHandler.Instance.Tutorial02_End();
				}

				//turn off related buttons
				CSFadeMaskButtonScript.Enable(true);
			}
		}
		else
		{
			if(m_UIRoot)
				m_UIRoot.SendMessage("MiniButtonMove", m_ButtonType, SendMessageOptions.DontRequireReceiver);
			// This is null only if no ANGEL button ran Start, since Start and clicks always set
			// it.
			if(m_CurrentScript != null)
			{
				m_CurrentScript.m_Background.spriteName = "UIFRAME";
				Transform transcurrent = m_CurrentScript.m_Background.transform;
				CSFunctionScript.LocalMoveTo(transcurrent, transcurrent.localPosition - new Vector3(15, 0, 0), 0.75f, Holoville.HOTween.EaseType.EaseOutQuart);
			}
			
			if(m_Background != null)
				m_Background.spriteName = "UIGOUPBK";
			
			Transform trans = m_Background.transform;
			CSFunctionScript.LocalMoveTo(trans, trans.localPosition + new Vector3(15, 0, 0), 0.75f, Holoville.HOTween.EaseType.EaseOutQuart);

			m_CurrentScript = this;
			
			// Bikini and Item clicks advance the tutorial only from their matching PRESS step. Any
			// other step leaves it unchanged.
			if(m_ButtonType == CHARACTERBUTTON_TYPE.BIKINI)
			{
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI;
					CSTutorialStepScript.ChangeStep(true);
				}
				else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE2)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK;
					CSTutorialStepScript.ChangeStep(true);
				}
			}
			else if(m_ButtonType == CHARACTERBUTTON_TYPE.ITEM) 
			{
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_ITEMSTORE)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING;
					CSTutorialStepScript.ChangeStep(true);
				}
			}
		}
	}
	
	void 	FadeInFinish()
	{
		// The module is switched before the menus are destroyed. Each menu is found by tag, and
		// one that is absent is skipped.
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE);
		CSFadeUIScript.DestoryFadeInAction(FadeInFinish);
				
		CSFadeUIScript.CallFadeOut(null, 2.0f);	
		
		GameObject ui = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
		if(ui!=null) Destroy(ui);

		ui = GameObject.FindGameObjectWithTag("StageMenu");
		if(ui!=null) Destroy(ui);

		CSFadeMaskButtonScript.Enable(false);
	}
}
