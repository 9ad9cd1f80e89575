/*
 * Pages through the database's bikini array. m_Index, starting at 0, picks the entry handed to
 * CSCollectBikiniScript, and SwitchBikini moves it by one within 0 to Length-1. RefreshButton
 * disables the previous button at the first entry or the next button at the last.
 */
using UnityEngine;

public class CSCollectBikiniRootScript : MonoBehaviour 
{
    //指向capsule外得圖案
    public GameObject m_Item;

    //偏移量
    public Vector3 m_Offset;

    //收集顯示
    public CSCollectBikiniScript m_CollectBikiniScript;

    public UIButton m_PreButton;
    public UIButton m_NextButton;

    //當前的物件
    protected int m_Index;

    public int Index
    {
        get { return m_Index; }
    }

    //啟動初始值
    void Initial()
    {
        // This shows the entry at the current index, which is 0 unless SwitchBikini has already
        // moved it.
        CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().m_BikiniDataArray[m_Index];
        m_CollectBikiniScript.Enable(data);
        RefreshButton();
    }

    //解除物件
    void Disable()
    {
    }

    //顯示按鈕
    void RefreshButton()
    {
        m_PreButton.isEnabled = true;
        m_NextButton.isEnabled = true;

        // For an array of length 10, index 0 disables the previous button and index 9 disables the
        // next button.
        if (m_Index == 0)
        {
            m_PreButton.isEnabled = false;
        }
        else if (m_Index >= CSDataBaseScript.GetInstance().m_BikiniDataArray.Length - 1)
        {
            m_NextButton.isEnabled = false;
        }
    }

    //切換泳衣
    public void SwitchBikini(bool next)
    {
        //啟下一個
        if (next)
        {
            //最後一個就返回
            if (m_Index >= CSDataBaseScript.GetInstance().m_BikiniDataArray.Length - 1)
            {
                return;
            }

            m_Index++;
            CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().m_BikiniDataArray[m_Index];
            m_CollectBikiniScript.Enable(data);
        }
        //啟動前一個
        else
        {
            //第一個就返回
            if (m_Index == 0)
            {
                return;
            }

            m_Index--;
            CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().m_BikiniDataArray[m_Index];
            m_CollectBikiniScript.Enable(data);
        }

        RefreshButton();
    }
}
