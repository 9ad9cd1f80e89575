/*
 * Runs the buy button for one angel. On start it shows that angel's price from the database. On
 * click it charges regular or childhood coins and records the spending for missions. It then
 * stamps the angel's save slot with -1, and for some angels a paired bikini slot too, and saves.
 * Finally it switches the select scene's angel, bikini preview and voice to the purchase.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSCharacterBuyScript : MonoBehaviour
{
	public UILabel m_BuyPrice;
	/// <summary>
	/// Picks both the database entry priced here and, cast to int, the slot in m_AngelSaveArray
	/// that a purchase writes.
	/// </summary>
	public CSGlobalDefineScript.ANGEL_TYPE m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
	
	void Start()
	{
		CSDataBaseScript.CSAngelData data = CSDataBaseScript.GetInstance().GetAngelData(m_AngelType);
		if(data == null)
			return;

		m_BuyPrice.text = data.m_BuyPrice.ToString();	
	}
	
	
	void OnClick()
	{
		// -1 is the value written after a successful purchase below, so clicking an already bought
		// angel returns before any coin check or charge.
		if(CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == -1)
			return;

		CSDataBaseScript.CSAngelData data = CSDataBaseScript.GetInstance().GetAngelData(m_AngelType);
		if(data == null)
			return;
		
		// Both coin buy types charge regular coins. Every other buy type is charged in childhood
		// coins, which is why the other branch passes true to the coin check.
		if(data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE || data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE)
		{
			if(!CSPanelControllerScript.CheckCoinEnoughToBuySomething(data.m_BuyPrice, false))
				return; //coin is not enough
			
			CSSaveDataScript.m_TotalCoins -= data.m_BuyPrice;
			CSMissionScript.Instance.CountSpendCoinsRecord(data.m_BuyPrice);
		}
		else
		{
			if(!CSPanelControllerScript.CheckCoinEnoughToBuySomething(data.m_BuyPrice, true))
				return; //coin is not enough
			
			CSSaveDataScript.m_TotalChildhoodCoins -= data.m_BuyPrice;
			CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(data.m_BuyPrice);
		}
		

		// This is reached only after a charge succeeds, because both insufficient-coin checks
		// return with save data untouched.
		CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count = -1;
		
		// ANGEL_02 to ANGEL_05 each unlock a paired bikini (02, 03, 29 and 30), make it the
		// selected bikini and reinitialise the bikini store. Other angel types change no bikini.
		if(m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02].m_Count = -1;
			CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02;
			CSBikiniStoreScript.m_Instance.Initial();
		}
		else if(m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03].m_Count = -1;
			CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03;
			CSBikiniStoreScript.m_Instance.Initial();
		}
		else if(m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_04)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_29].m_Count = -1;
			CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_29;
			CSBikiniStoreScript.m_Instance.Initial();
		}
		else if(m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_30].m_Count = -1;
			CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_30;
			CSBikiniStoreScript.m_Instance.Initial();
		}
		CSFlurryEventHandler.Instance.Chara_Buy((int)m_AngelType);
		
		// Saving happens before the scene lookup below, so the purchase and coins are stored even
		// when no Angel-tagged object exists and the method returns early.
		CSSaveDataScript.SaveBikini();
		CSSaveDataScript.SaveAngel();
		
		CSSaveDataScript.SaveCoins();
		CSMissionScript.Instance.UpdateMission(false);
		
		transform.parent.gameObject.SendMessage("EnableSelect", SendMessageOptions.DontRequireReceiver);
		
		//audio
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.BUTTON_CLICK);
		
		//change the angel in select scene
		GameObject anglegameobject = GameObject.FindGameObjectWithTag("Angel");
		if(anglegameobject == null) 
			return;
		
		CSAngelScript angel = anglegameobject.GetComponent<CSAngelScript>();
		if(angel == null)
			return;
		
		// The selected angel changes only once the tagged object with a CSAngelScript has been
		// found. Otherwise the purchase stands but the scene keeps its old angel.
		CSSelectScript.m_SelectAngel.m_AngelType = m_AngelType;
		
		angel.SwitchAngel(m_AngelType, true);
		
		GameObject characterselectobj = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
		if(characterselectobj != null)
		{
			CSCharacterSelectMenuControlScript controller = characterselectobj.GetComponent<CSCharacterSelectMenuControlScript>();
			controller.ChangeBikiniPreView(CSSelectScript.m_SelectBikini.m_BikiniType);
		}
		
		//audio
		if(CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.SELECT_ANGEL01);
		else if(CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.SELECT_ANGEL02);
		else if(CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_NAME.SELECT_ANGEL03);
	}
}
