/*
 * Runs one angel card on the select screen and shows it as selected, bought or locked. Start reads
 * the card's saved count, where -1 is treated as bought, and sets the card up. An unbought card is
 * locked, and for ANGEL_04 and ANGEL_05 the card is also marked disabled when the database's
 * enabled list lacks that type. The static m_CurrentSelect is shared by all cards, so OnClick can
 * un-highlight the previous card before taking over. Clicking a bought card writes the global
 * selected angel and switches the model; clicking one with a count of 0 shows the buy button and
 * dialog instead.
 */
using UnityEngine;

public class CSCharacterSelectScript : MonoBehaviour 
{
    //天使種類
    public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;

    //天使圖
    public UISprite m_AngelPic;

    // 天使名稱
    public UISprite m_AngelName;

    //購買按鈕
    public GameObject m_BuyButton;

    //對話根源
    public GameObject m_DialogRoot;

    // 背景圖，要修改它的color來表現選擇
    public UISprite m_Background;

    // 上鎖物件
    public GameObject m_LockRoot;

	// 準備中
	public GameObject m_ComingSoon;

    // 選擇時顯示的外框顏色
    public Color m_outlineColor;

	// 是否購買過
	protected bool m_IsBuy;

	// 是沒辦法用
	protected bool m_IsDisabled;

    //當前選擇的物件
    protected static CSCharacterSelectScript m_CurrentSelect;

    //初始化
    void Start()
    {
        // Only a saved count of exactly -1 counts as bought in Start.
        m_IsBuy = CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == -1;

		if (!m_IsBuy)
		{
			// Only ANGEL_04 and ANGEL_05 can be flagged as disabled. The flag hides the buy button
			// in EnableNoBuy and shows the coming-soon object.
			switch (m_AngelType)
			{
				//彩虹天使與獎勵天使，因為資料都不是線上的，所以利用這個來表現
				case CSGlobalDefineScript.ANGEL_TYPE.ANGEL_04:
				case CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05:
					m_IsDisabled = !CSDataBaseScript.GetInstance().m_enabledAngel.Contains((int)m_AngelType);
					break;
			}
			
			DisableNoBuy();
		}
		else if (CSSelectScript.m_SelectAngel.m_AngelType == m_AngelType)
		{
			//滑動到該位置，如果有找到
			SendMessage("OnScroll", transform.localPosition.x * 2, SendMessageOptions.DontRequireReceiver);
			m_CurrentSelect = this;
			EnableSelect();
		}
		else
		{
			DisableSelect();
		}

		// 顯示設定
		if (m_ComingSoon) 
		{
			m_ComingSoon.SetActiveRecursively(m_IsDisabled);
		}

        // 關閉對話
        if (m_DialogRoot)
        {
            m_DialogRoot.SetActiveRecursively(false);
        }

        //做外觀的檢查
        GameObject angel = GameObject.FindGameObjectWithTag("Angel");
        if (angel != null)
        {
            CSAngelScript angelScript = angel.GetComponent<CSAngelScript>();
            if(angelScript != null)
            {
                // The angel's look is checked after the card's state is set.
                angelScript.CheckWearOnSelect();
            }
        }
    }

    //點擊的時候開始啟用
    void OnClick()
    {
        // Clicking the card that is already selected does nothing.
        if (m_CurrentSelect == this)
        {
            return;
        }

        //找角色
        GameObject angel = GameObject.FindGameObjectWithTag("Angel");
        if (angel == null)
        {
            return;
        }

        CSAngelScript angelScript = angel.GetComponent<CSAngelScript>();
        if (angelScript == null)
        {
            return;
        }

        // 如果還沒買過
        if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == 0)
        {
            //解除前面選擇的
            m_CurrentSelect.DisableSelect();
            //打開隱藏的
            EnableNoBuy();
            //設定當前的
            m_CurrentSelect = this;
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
        // 如果已經買過
        else
        {
			//解除前面選擇的
			m_CurrentSelect.DisableSelect();
			//啟動這個
			EnableSelect();
			//設定目前選擇的天使種類
			CSSelectScript.m_SelectAngel.m_AngelType = m_AngelType;
			angelScript.SwitchAngel(m_AngelType);
			//設定當前的
			m_CurrentSelect = this;
			
			//待機短劇
			if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
			{
				CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL01_SELECT);
			}
			else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
			{
				CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL02_SELECT);
			}
			else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
			{
				CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL03_SELECT);
			}
        }
    }

    // 啟用選擇狀態
    void EnableSelect()
    {
        // Depth 2 draws the selected card above cards left at depth 1.
        m_AngelPic.depth = 2;
        CSFunctionScript.ColorTo(m_AngelPic, Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
        CSFunctionScript.ColorTo(m_Background, m_outlineColor, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
        m_BuyButton.SetActiveRecursively(false);
        CSFunctionScript.ColorTo(m_AngelName, Color.white, 0.5f, Holoville.HOTween.EaseType.EaseOutQuad);

        if (m_DialogRoot)
        {
            m_DialogRoot.SetActiveRecursively(false);
        }

        m_Background.spriteName = "UIExchange01_art02";
        m_LockRoot.SetActiveRecursively(false);
    }

    //對應的解除
    void DisableSelect()
    {
        //如果你沒買，那就是上鎖了
        if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == 0)
        {
            DisableNoBuy();
        }
        else
        {
            m_AngelPic.depth = 1;
            CSFunctionScript.ColorTo(m_AngelPic, Color.gray, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
            CSFunctionScript.ColorTo(m_Background, Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
            m_BuyButton.SetActiveRecursively(false);
            CSFunctionScript.ColorTo(m_AngelName, new Color(1, 1, 1, 0), 0.5f, Holoville.HOTween.EaseType.EaseOutQuad);
            if (m_DialogRoot)
            {
                m_DialogRoot.SetActiveRecursively(false);
            }

            m_LockRoot.SetActiveRecursively(false);
        }

    }

    //啟動還沒取得的外觀
    void EnableNoBuy()
    {
        m_AngelPic.depth = 2;
        CSFunctionScript.ColorTo(m_AngelPic, Color.black, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
        CSFunctionScript.ColorTo(m_Background, Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);

        // The buy button pops from half scale to full scale over 0.25 s, but only for cards that
        // are not disabled.
        if (!m_IsDisabled)
        {
            m_BuyButton.SetActiveRecursively(true);
            m_BuyButton.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            CSFunctionScript.LocalScaleTo(m_BuyButton.transform, Vector3.one, 0.25f, Holoville.HOTween.EaseType.EaseOutQuad);
        }

        CSFunctionScript.ColorTo(m_AngelName, new Color(1, 1, 1, 0), 0.5f, Holoville.HOTween.EaseType.EaseOutQuad);

        // 開啟對話
        if (m_DialogRoot)
        {
            m_DialogRoot.SetActiveRecursively(true);
            m_DialogRoot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            CSFunctionScript.LocalScaleTo(m_DialogRoot.transform, Vector3.one, 0.75f, Holoville.HOTween.EaseType.EaseOutBounce);
        }
    }

    //未取得取消
    void DisableNoBuy()
    {
        m_AngelPic.depth = 1;
        CSFunctionScript.ColorTo(m_AngelPic, Color.black, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
        CSFunctionScript.ColorTo(m_Background, Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutQuad);
        m_BuyButton.SetActiveRecursively(false);
        CSFunctionScript.ColorTo(m_AngelName, new Color(1, 1, 1, 0), 0.5f, Holoville.HOTween.EaseType.EaseOutQuad);

        // 關閉對話
        if (m_DialogRoot)
        {
            m_DialogRoot.SetActiveRecursively(false);
        }

        // EnableSelect swaps this locked background back to the normal sprite.
        m_Background.spriteName = "UIShopCHLockbk";
        m_LockRoot.SetActiveRecursively(true);
    }
}
