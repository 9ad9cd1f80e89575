/*
 * Handles a click on one store entry's select, buy or rent button, chosen by m_ButtonType. It
 * reads the entry's data and any bargain first. Select equips the swimring, moving the select
 * markers, the angel, the global selection and the menu preview. Buy charges coins or childhood
 * coins and marks the swimring owned, while rent charges coins and adds one to its save count. Buy
 * and rent both save, update missions, rebuild the entry through InitialItem and refresh the
 * preview; a failed lookup or balance check returns before anything is changed.
 */
using UnityEngine;

public class CSSwimringStoreSelectScript : MonoBehaviour
{
    public enum SWIMRINGBUTTON_TYPE
    {
        RENT_TYPE = 0,
        BUY_TYPE = 1,
        SELECT_TYPE = 2,
    }
    public SWIMRINGBUTTON_TYPE m_ButtonType;
    public CSSwimringStoreItemScript m_SwimringStoreItemScript;

    public int m_StringID;

    void OnClick()
    {
        // 沒有管控中心 作提早退回
        CSSwimringStoreItemScript swimringStoreItemScript = m_SwimringStoreItemScript;
        if (swimringStoreItemScript == null)
            return;

        // 沒有物件資料 作提早退回
        CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().GetSwimringData(swimringStoreItemScript.m_SwimringType);
        if (swimringData == null)
            return;

        // 目前是否為折扣
        CSDataBaseScript.CSBargain bargain = null;
        // When a bargain exists, every price below comes from it; null means the data prices
        // apply.
        if (CSDataBaseScript.GetInstance().m_BargainSwimrings.ContainsKey((int)swimringStoreItemScript.m_SwimringType))
            bargain = CSDataBaseScript.GetInstance().m_BargainSwimrings[(int)swimringStoreItemScript.m_SwimringType];


        if (m_ButtonType == SWIMRINGBUTTON_TYPE.SELECT_TYPE)
        {
            // Clicking the swimring that is already selected does nothing, not even the click
            // sound.
            if (CSSelectScript.m_SelectSwimring.m_SwimringType == swimringStoreItemScript.m_SwimringType)
                return;

            // Each lookup here returns before any selection state changes, so a missing angel,
            // angel script or store leaves the old selection in place.
            GameObject angel = GameObject.FindGameObjectWithTag("Angel");
            if (angel == null)
                return;

            CSAngelScript angelScript = angel.GetComponent<CSAngelScript>();
            if (angelScript == null)
                return;

            CSSwimringStoreScript swimringStoreScript = CSSwimringStoreScript.m_Instance;
            if (swimringStoreScript == null)
                return;

            // The old selection must be closed before it is overwritten below; in the reverse
            // order, the newly chosen entry's marker would be the one closed.
            swimringStoreScript.CloseSwimringSelect(CSSelectScript.m_SelectSwimring.m_SwimringType);
            swimringStoreScript.ShowSwimringSelect(swimringStoreItemScript.m_SwimringType);

            angelScript.SwitchSwimring(swimringStoreItemScript.m_SwimringType,true);

            CSSelectScript.m_SelectSwimring.m_SwimringType = swimringStoreItemScript.m_SwimringType;

            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);

            GameObject tempMainMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
            if (tempMainMenu != null)
            {
                CSCharacterSelectMenuControlScript tempStoreMainMenu = tempMainMenu.GetComponent<CSCharacterSelectMenuControlScript>();
                tempStoreMainMenu.ChangeSwimringiPreView(swimringStoreItemScript.m_SwimringType);
            }
            // 修復即時等待游泳圈轉換的問題
            angelScript.StartSliding(false);
        }
        else if (m_ButtonType == SWIMRINGBUTTON_TYPE.BUY_TYPE)
        {

            // An owned swimring (save count -1) cannot be bought again. Past this point, only
            // BUYBYCOIN_TYPE pays in coins; every other buy type takes the else branch and pays in
            // childhood coins, with the check's second argument telling which balance to test.
            if (CSSaveDataScript.m_SwimringSaveArray[(int)swimringStoreItemScript.m_SwimringType].m_Count == -1)
                return;

            // 購買由兩種類貨幣
            // 第一種是需要兒時貨幣
            // 第二種是可以用銅板買的
            if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE)
            {
                // 目前如果在折扣中 使用折扣後的價錢
                if (bargain != null)
                {
                    // The balance is checked before anything is charged; on failure nothing
                    // changes.
                    if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(bargain.m_BuyPrice, false))
                        return;

                    CSSaveDataScript.m_TotalCoins -= bargain.m_BuyPrice;

                    // Spending counts toward missions only after the tutorial has ended.
                    if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                        CSMissionScript.Instance.CountSpendCoinsRecord(bargain.m_BuyPrice);
                }
                // 否則使用原價
                else
                {
                    if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(swimringData.m_BuyPrice, false))
                        return;

                    CSSaveDataScript.m_TotalCoins -= swimringData.m_BuyPrice;

                    if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                        CSMissionScript.Instance.CountSpendCoinsRecord(swimringData.m_BuyPrice);
                }
            }
            else
            {
                // 目前如果在折扣中 使用折扣後的價錢
                if (bargain != null)
                {
                    if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(bargain.m_BuyPrice, true))
                        return;

                    CSSaveDataScript.m_TotalChildhoodCoins -= bargain.m_BuyPrice;

                    if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                        CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(bargain.m_BuyPrice);
                }
                // 否則使用原價
                else
                {
                    if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(swimringData.m_BuyPrice, true))
                        return;

                    CSSaveDataScript.m_TotalChildhoodCoins -= swimringData.m_BuyPrice;

                    if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                        CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(swimringData.m_BuyPrice);
                }
            }

            // -1 marks the swimring as owned; InitialItem, the store filter and later buy and rent
            // clicks all read this value.
            CSSaveDataScript.m_SwimringSaveArray[(int)swimringStoreItemScript.m_SwimringType].m_Count = -1;
            CSFlurryEventHandler.Instance.SwimRing_Buy((int)swimringStoreItemScript.m_SwimringType);
            // The swimring change and the coin change are saved together.
            CSSaveDataScript.SaveSwimring();
            CSSaveDataScript.SaveCoins();
            CSMissionScript.Instance.UpdateMission(false);

            // Re-running InitialItem on the entry hides its buy and rent controls and shows the
            // get circle; DontRequireReceiver keeps a missing handler from logging an error.
            swimringStoreItemScript.gameObject.SendMessage("InitialItem", swimringStoreItemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            GameObject tempMainMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
            if (tempMainMenu != null)
            {
                CSCharacterSelectMenuControlScript tempStoreMainMenu = tempMainMenu.GetComponent<CSCharacterSelectMenuControlScript>();
                tempStoreMainMenu.ChangeSwimringiPreView(swimringStoreItemScript.m_SwimringType);
            }
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
        else if (m_ButtonType == SWIMRINGBUTTON_TYPE.RENT_TYPE)
        {
            // ONLYBUY_TYPE entries cannot be rented, and neither can owned ones, checked next.
            if (swimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.ONLYBUY_TYPE)
                return;

            if (CSSaveDataScript.m_SwimringSaveArray[(int)swimringStoreItemScript.m_SwimringType].m_Count == -1)
                return;

            // 目前如果在折扣中 需要使用折扣後的價錢
            if (bargain != null)
            {
                // Rent is always paid in coins, at the bargain rent price if there is one.
                if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(bargain.m_RentPrice, false))
                    return;

                CSSaveDataScript.m_TotalCoins -= bargain.m_RentPrice;

                if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                    CSMissionScript.Instance.CountSpendCoinsRecord(bargain.m_RentPrice);
            }
            // 否則使用原價
            else
            {
                if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(swimringData.m_RentPrice, false))
                    return;

                CSSaveDataScript.m_TotalCoins -= swimringData.m_RentPrice;

                if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                    CSMissionScript.Instance.CountSpendCoinsRecord(swimringData.m_RentPrice);
            }

            // Each rent adds one, so 0 becomes 1. A count above 0 also unlocks SWIMRING_09 to
            // SWIMRING_14 in the store filter and stops Select from showing the Try blink.
            CSSaveDataScript.m_SwimringSaveArray[(int)swimringStoreItemScript.m_SwimringType].m_Count++;
            CSFlurryEventHandler.Instance.SwimRing_Rent((int)swimringStoreItemScript.m_SwimringType);
            CSSaveDataScript.SaveSwimring();
            CSSaveDataScript.SaveCoins();
            CSMissionScript.Instance.UpdateMission(false);

            // Rebuilds the entry so its rent count label shows the new value.
            swimringStoreItemScript.gameObject.SendMessage("InitialItem", swimringStoreItemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            GameObject tempMainMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
            if (tempMainMenu != null)
            {
                CSCharacterSelectMenuControlScript tempStoreMainMenu = tempMainMenu.GetComponent<CSCharacterSelectMenuControlScript>();
                tempStoreMainMenu.ChangeSwimringiPreView(swimringStoreItemScript.m_SwimringType);
            }
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
    }
}
