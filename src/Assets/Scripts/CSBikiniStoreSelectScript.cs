/*
 * Handles a click on a store item's button. Depending on m_ButtonType, it selects, rents or buys
 * the bikini of the linked store item. Prices come from the bargain table when it holds the
 * bikini, otherwise from the database entry. Renting adds one to the bikini's saved count, and
 * buying sets the count to -1, which both rent and buy then refuse. After a change the item is
 * rebuilt through InitialItem, the character-select preview is refreshed when that menu exists,
 * and matching tutorial steps are advanced.
 */
using UnityEngine;

public class CSBikiniStoreSelectScript : MonoBehaviour 
{
    public enum BIKINIBUTTON_TYPE
    {
        RENT_TYPE,
        BUY_TYPE,
        SELECT_TYPE
    }

    public BIKINIBUTTON_TYPE m_ButtonType;
    public CSBikiniStoreItemScript m_BikiniStoreItemScript;
    public int m_StringID;

    void OnClick()
    {
        CSBikiniStoreItemScript _item = m_BikiniStoreItemScript;
        if ( _item == null ) return;
        // Nothing happens when no item is linked or the database has no entry for its type.
        CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData( _item.m_BikiniType );
        if ( bikiniData == null ) return;
		
		CSDataBaseScript.CSBargain _bargainData = null;
		// A bargain entry overrides both the rent and the buy price below.
		if ( CSDataBaseScript.GetInstance().m_BargainBikinis.ContainsKey( (int)_item.m_BikiniType ) )
		{
			_bargainData = CSDataBaseScript.GetInstance().m_BargainBikinis[ (int)_item.m_BikiniType ];
		}

        // select bikini
        if (m_ButtonType == BIKINIBUTTON_TYPE.SELECT_TYPE)
        {
			// Clicking the bikini that is already selected does nothing.
			if ( CSSelectScript.m_SelectBikini.m_BikiniType == _item.m_BikiniType ) return;
			
			GameObject _angelgo = GameObject.FindGameObjectWithTag( "Angel" );
			if ( _angelgo == null ) return;
			CSAngelScript _angel = _angelgo.GetComponent<CSAngelScript>();
			if ( _angel == null ) return;
		
			CSBikiniStoreScript _bs = CSBikiniStoreScript.m_Instance;
			if ( _bs == null ) return;
			// The old mark is cleared before the selected type is overwritten, because
			// CloseBikiniSelect is passed the previously selected type.
			_bs.CloseBikiniSelect( CSSelectScript.m_SelectBikini.m_BikiniType );
			_bs.ShowBikiniSelect( _item.m_BikiniType );
			CSSelectScript.m_SelectBikini.m_BikiniType = _item.m_BikiniType;
			// The bikini type is stored before SwitchAngel, which is passed only the angel type.
			_angel.SwitchAngel( CSSelectScript.m_SelectAngel.m_AngelType );
            CSSelectScript.m_SelectBikini.m_BikiniType = _item.m_BikiniType;
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
			
			GameObject _menu = GameObject.FindGameObjectWithTag( "CharacterSelectMenu" );
			if ( _menu != null )
			{
				CSCharacterSelectMenuControlScript _menuctrl = _menu.GetComponent<CSCharacterSelectMenuControlScript>();
				_menuctrl.ChangeBikiniPreView( _item.m_BikiniType );
			}
			
			_angel.PlaySelectPose();
			// Selecting advances whichever of the two bikini-selection tutorial steps is current.
			if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI )
			{
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON;
				CSTutorialStepScript.ChangeStep( true );
			}
			else if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK )
			{
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_ITEMSTORE;
				CSTutorialStepScript.ChangeStep( true );
			}
        }
        // rent bikini
        else if (m_ButtonType == BIKINIBUTTON_TYPE.RENT_TYPE)
        {
            // Renting is refused for buy-only bikinis and for bikinis already owned (count -1).
            if (bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.ONLYBUY_TYPE ) return;
            if ( CSSaveDataScript.m_BikiniSaveArray[ (int)_item.m_BikiniType ].m_Count == -1 ) return;
			if ( _bargainData != null )
			{
				// The coin check comes before the deduction, so an unaffordable rent returns with
				// no change. The false flag selects ordinary coins.
				if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( _bargainData.m_RentPrice, false ) == false ) return;
				CSSaveDataScript.m_TotalCoins -= _bargainData.m_RentPrice;
			}
			else
			{
				if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( bikiniData.m_RentPrice, false ) == false ) return;
	            CSSaveDataScript.m_TotalCoins -= bikiniData.m_RentPrice;
			}
            
			
			
            // Each rent adds one to the count. Going from 0 to 1 also makes types 25 to 28 pass
            // the store's enabled check.
            CSSaveDataScript.m_BikiniSaveArray[ (int)_item.m_BikiniType ].m_Count++;
			
			// During the tutorial a rent changes the values in memory but is neither recorded for
			// missions nor saved.
			if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
			{
				if ( _bargainData != null )
				{
					CSMissionScript.Instance.CountSpendCoinsRecord( _bargainData.m_RentPrice );
				}
				else
				{
					CSMissionScript.Instance.CountSpendCoinsRecord( bikiniData.m_RentPrice );
				}
				
				CSSaveDataScript.SaveBikini();
				CSSaveDataScript.SaveCoins();
			}
			
            CSFlurryEventHandler.Instance.SwimSuit_Rent((int)_item.m_BikiniType);
            CSMissionScript.Instance.UpdateMission(false);
            // update data to UI 
            _item.gameObject.SendMessage("InitialItem", _item.m_DataIndex, SendMessageOptions.DontRequireReceiver);
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);

			GameObject _menu = GameObject.FindGameObjectWithTag( "CharacterSelectMenu" );
            if ( _menu != null )
            {
                CSCharacterSelectMenuControlScript _menuctrl = _menu.GetComponent<CSCharacterSelectMenuControlScript>();
                _menuctrl.ChangeBikiniPreView( _item.m_BikiniType );
            }

            // Renting during the RENT_BIKINI tutorial step moves the tutorial on to selecting a
            // bikini.
            if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI )
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI;
                CSTutorialStepScript.ChangeStep(true);
            }
        }
        else if( m_ButtonType == BIKINIBUTTON_TYPE.BUY_TYPE )
        {
            // Buying is refused for rent-only bikinis and for bikinis already owned.
            if (bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.ONLYRENT_TYPE) return;
			if ( CSSaveDataScript.m_BikiniSaveArray[ (int)_item.m_BikiniType ].m_Count == -1 ) return;
            
			// Coin-priced types spend ordinary coins. Every other buy type goes to the else branch
			// and spends childhood coins, which the check is told to use by passing true.
			if ( bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE ||
				 bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE )
			{
				if ( _bargainData != null )
				{
					if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( _bargainData.m_BuyPrice, false ) == false ) return;
					CSSaveDataScript.m_TotalCoins -= _bargainData.m_BuyPrice;
					if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
					{
						CSMissionScript.Instance.CountSpendCoinsRecord( _bargainData.m_BuyPrice );
					}
				}
				else
				{
					if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( bikiniData.m_BuyPrice, false ) == false ) return;
		            CSSaveDataScript.m_TotalCoins -= bikiniData.m_BuyPrice;
					if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
					{
						CSMissionScript.Instance.CountSpendCoinsRecord( bikiniData.m_BuyPrice );
					}
				}
				
				
			}
			else
			{
				if ( _bargainData != null )
				{
					if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( _bargainData.m_BuyPrice, true ) == false ) return;
					CSSaveDataScript.m_TotalChildhoodCoins -= _bargainData.m_BuyPrice;
					if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
					{
						CSMissionScript.Instance.CountSpendChildhoodCoinsRecord( _bargainData.m_BuyPrice );
					}
				}
				else
				{
					if ( CSPanelControllerScript.CheckCoinEnoughToBuySomething( bikiniData.m_BuyPrice, true ) == false ) return;
		            CSSaveDataScript.m_TotalChildhoodCoins -= bikiniData.m_BuyPrice;
					if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
					{
						CSMissionScript.Instance.CountSpendChildhoodCoinsRecord( bikiniData.m_BuyPrice );
					}
				}
			}
			
			Debug.Log ("buy bikini");
            CSFlurryEventHandler.Instance.SwimSuit_Buy((int)_item.m_BikiniType);
			// Marks the bikini as owned. Unlike a rent, a purchase is saved even during the
			// tutorial.
			CSSaveDataScript.m_BikiniSaveArray[ (int)_item.m_BikiniType ].m_Count = -1;
            CSSaveDataScript.SaveBikini();
			CSSaveDataScript.SaveCoins();
            CSMissionScript.Instance.UpdateMission(false);
            
            // update data to UI 
            _item.gameObject.SendMessage("InitialItem", _item.m_DataIndex, SendMessageOptions.DontRequireReceiver);

			GameObject _menu = GameObject.FindGameObjectWithTag( "CharacterSelectMenu" );
            if ( _menu != null )
            {
                CSCharacterSelectMenuControlScript _menuctrl = _menu.GetComponent<CSCharacterSelectMenuControlScript>();
                _menuctrl.ChangeBikiniPreView( _item.m_BikiniType );
            }
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
    }
}
