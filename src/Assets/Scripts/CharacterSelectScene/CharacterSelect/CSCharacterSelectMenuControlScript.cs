/*
 * Drives the character-select menu: it positions the angel panel for the chosen angel, previews
 * the chosen bikini and swimring, and switches between the angel, bikini, swimring and item
 * panels. Start picks a preview that is falling back to a default when the saved count is 0, shows
 * the 3D angel, and makes the angel panel the only visible one. MiniButtonMove picks m_Next, fades
 * m_Current out, and its callback PanelFadeOutFinish fades m_Next in. FadeIn, FadeOut and
 * FadeOutForHomeButton slide the whole menu and set the shared CSPanelControllerScript flags.
 * Their finish callbacks clear those flags, and the two fade-out callbacks destroy this object.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSCharacterSelectMenuControlScript : MonoBehaviour
{
    //泳衣、泳圈預覽
    public UISprite m_BikiniPreView;
	public UISprite m_SwimringPreView;
    
	//泳衣、泳圈按鈕
    public GameObject m_BikiniButton;	
    public GameObject m_SwimringButton;
	
    //道具名牌
    public GameObject m_ItemButton;
    public GameObject m_PlayButton;
	public UIPanel    m_AngelPanel;
    public UIPanel    m_BikiniPanel;
	public UIPanel    m_ItemPanel;
    public UIPanel    m_SwimringPanel;
    public UIPanel    m_ItemCountPanel;
	// 試玩提示
	public UISprite   m_BikiniTry;
    public UISprite   m_SwimringTry;

    //目前狀態名稱
    public static CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE m_CurrentButtonType = 
        CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;

    //現在的
    protected UIPanel m_Current;
    //下一個要動的
    protected UIPanel m_Next;
    //前一個選單
    protected GameObject m_PreMenu;
    //天使顯示用camera
    protected GameObject m_AngelView;
    //天使的劇本物件
    protected CSAngelScript m_AngelScript;

    //前一個選單
    public GameObject PreMenu
    {
        get { return m_PreMenu; }
        set { m_PreMenu = value; }
    }

	//定義狀態
	void Awake()
	{
		// Indexed by the selected angel type cast to int, so it needs an entry for every index up
		// to 4. For index 1 the offset is -270, the clip centre x becomes 270 and the panel moves
		// to x = -320.
		float[] offsetList = { 0.0f, -270.0f, 270.0f, -540.0f, 540.0f };
		float offset = offsetList[(int)CSSelectScript.m_SelectAngel.m_AngelType];
		Vector4 range = m_AngelPanel.clipRange;
		// The clip centre moves by the negative of the panel shift, so the visible window stays in
		// place on screen while the panel contents slide by the offset.
		range.x = -offset;
		m_AngelPanel.clipRange = range;
		m_AngelPanel.transform.localPosition = new Vector3(-50 + offset, 0.0f, 0.0f);
	}

	//銷毀
	void OnDestroy()
	{
		// The try tweens loop endlessly, so they are killed here to stop them tweening sprites
		// that are being destroyed.
		HOTween.Kill(m_BikiniTry);
        HOTween.Kill(m_SwimringTry);
	}
	
	//定義狀態
	void Start () 
    {
		//試玩動畫
		m_BikiniTry.alpha = 0;
		// A 0.25 s fade to alpha 1 with endless Yoyo loops makes the hint pulse between 0 and 1
		// for as long as the menu lives.
		HOTween.To(m_BikiniTry, 0.25f, new TweenParms()
			       .Prop("alpha", 1)
				   .Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));

        m_SwimringTry.alpha = 0;
        HOTween.To(m_SwimringTry, 0.25f, new TweenParms()
                   .Prop("alpha", 1)
                   .Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));

        //取得選擇資料
		CSGlobalDefineScript.BIKINI_TYPE   bikini   = CSSelectScript.m_SelectBikini.m_BikiniType;
        CSGlobalDefineScript.SWIMRING_TYPE swimring = CSSelectScript.m_SelectSwimring.m_SwimringType;

        // 如果不能穿預設的
        if (CSSaveDataScript.m_BikiniSaveArray[(int)bikini].m_Count == 0)
        {
            if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
            {
                bikini = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
            }
            else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
            {
                bikini = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02;
            }
            else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
            {
                bikini = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03;
            }
            else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_04)
            {
                bikini = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_29;
            }
            else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_05)
            {
                bikini = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_30;
            }
        }

        // Swimrings have one shared fallback, whatever the angel.
        if (CSSaveDataScript.m_SwimringSaveArray[(int)swimring].m_Count == 0)
        {
            swimring = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
        }

        // These calls also decide whether the pulsing try hints are visible, based on the counts
        // of the chosen types.
        ChangeBikiniPreView(bikini);
        ChangeSwimringiPreView(swimring);

        // 尋找視角camera
        m_AngelView = GameObject.FindGameObjectWithTag("AngelViewCamera");

        // 尋相天使劇本
        GameObject angel = GameObject.FindGameObjectWithTag("Angel");
        m_AngelScript = angel.GetComponent<CSAngelScript>();

        //顯示天使模型板
        ShowAngel3DModel(true);

        // 設定初始狀態
        m_AngelPanel.alpha     = 1.0f;
        m_BikiniPanel.alpha    = 0.0f;
        m_ItemPanel.alpha      = 0.0f;
        m_SwimringPanel.alpha  = 0.0f;
        m_ItemCountPanel.alpha = 0.0f;
        m_Current = m_AngelPanel;
        m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
	}

    //淡入
    void FadeIn()
    {
        //移動到原點
        CSFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 0.0f, 30.0f), 0.75f, EaseType.EaseOutQuad, FadeInFinish);

        //讓前方淡出
        if (m_PreMenu != null)
        {
            // With RequireReceiver, Unity logs an error if nothing on the previous menu handles
            // this message.
            m_PreMenu.SendMessage("FadeOutFromSelect", SendMessageOptions.RequireReceiver);
        }

        CSPanelControllerScript.IsMenuFading = true;
        CSFadeMaskButtonScript.Enable(true);
    }

    //淡出
    void FadeOut()
    {
        //移動到遠方
        CSFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 1500.0f, 30.0f), 0.75f, EaseType.EaseInQuad, FadeOutFinish);

        //讓前方淡入
        if (m_PreMenu != null)
        {
            m_PreMenu.SendMessage("FadeInFromSelect", SendMessageOptions.RequireReceiver);
        }

        CSPanelControllerScript.IsMenuFading = true;
        CSFadeMaskButtonScript.Enable(true);
    }

    //淡出完成
    void FadeOutFinish()
    {
        // Destroy is deferred to the end of the frame, so the mask is still disabled after the
        // call.
        CSPanelControllerScript.IsMenuFading = false;
        CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.LEVEL_MENU;

        //刪除自己
        Destroy(gameObject);

        CSFadeMaskButtonScript.Enable(false);
    }

    //淡入完成
    void FadeInFinish()
    {
        CSPanelControllerScript.IsMenuFading = false;
        CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.SELECT_MENU;
        CSFadeMaskButtonScript.Enable(false);
    }

	// 淡出
	void FadeOutForHomeButton()
	{
		//移動到遠方
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 1500.0f, 30.0f), 0.75f, EaseType.EaseInQuad, FadeOutFinishForHomeButton);
		//讓前方刪除
		Destroy(m_PreMenu);
		CSPanelControllerScript.IsMenuFading = true;
	}

	//淡出完成
	void FadeOutFinishForHomeButton()
	{
		CSPanelControllerScript.IsMenuFading = false;
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.MAIN_MENU;

		//刪除自己
		Destroy(gameObject);
	}

    //移動按鈕
    void MoveButton(Vector3 pos, GameObject obj)
    {
		// A null button is ignored. Otherwise the target is pos plus the CSResetPositionScript
		// offset, or pos alone if there is no such component. For pos (100,0,0) and offset
		// (0,20,0) the button moves to (100,20,0) over 0.75 s.
		if (obj == null)
		{
			return;
		}

        //取得offset量
        CSResetPositionScript resetPosition = obj.GetComponent<CSResetPositionScript>();
        Vector3 offset = Vector3.zero;
        if (resetPosition)
        {
            offset = resetPosition.GetOffset();
        }

        //移過去
        Vector3 target = pos + offset;
        CSFunctionScript.LocalMoveTo(obj.transform, target, 0.75f, EaseType.EaseOutQuart);
    }

    //顯示天使3D模型
    void ShowAngel3DModel(bool bikini)
    {
        //顯示該攝影機
        HOTween.Kill(m_AngelScript.transform.parent);
        m_AngelView.camera.enabled = true;

        //重設分層連結
        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
        mainLight.transform.parent = m_AngelView.transform;
        mainLight.transform.localPosition = Vector3.zero;
        mainLight.transform.localRotation = Quaternion.identity;

        //設定角度、位置
        Transform target = null;
        // The bikini and item views place the model at the "Dummy" child, and the swimring view
        // places it at "Dummy2".
        if (bikini)	//泳衣
        {
            target = CSFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy");
        }
        else		//泳圈
        {
            target = CSFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy2");
        }

        //依照角色的不同，把外觀先切好
        m_AngelScript.SwitchAngel(CSSelectScript.m_SelectAngel.m_AngelType);

        //啟動
        m_AngelScript.gameObject.SetActiveRecursively(true);
        m_AngelScript.transform.parent.localPosition = target.position;
        m_AngelScript.transform.parent.localRotation = target.rotation;
        
        //播出動畫片段
        if (bikini)
        {
            m_AngelScript.ReadyToFly();
            m_AngelScript.PlaySelectPose();
        }
        else
        {
            m_AngelScript.StartSliding();
        }
    }

    //隱藏天使3D模型
    void HideAngel3DModel()
    {
        // Reverses ShowAngel3DModel: turns the angel camera off, resets the model parent to the
        // origin and returns the light to the main camera.
        m_AngelView.camera.enabled = false; 
        m_AngelScript.ReadyToFly();

        //還原分層連結
        m_AngelScript.transform.parent.localPosition = Vector3.zero;
        m_AngelScript.transform.parent.localRotation = Quaternion.identity;

        //還原光源
        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
        mainLight.transform.parent = Camera.mainCamera.transform;
        mainLight.transform.localPosition = Vector3.zero;
        mainLight.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Runs the model 5 units along its parent's forward axis over 2 s, then calls HideAngel3DModel
    /// as the tween callback.
    /// </summary>
    void RunOutOfScreen()
    {
        m_AngelScript.ReadyToFly();
        m_AngelScript.PlayRunPose();
        //往前跑出畫面
        CSFunctionScript.LocalMoveTo(m_AngelScript.transform.parent,
                                     m_AngelScript.transform.parent.localPosition + m_AngelScript.transform.parent.forward * 5.0f,
                                     2.0f, EaseType.EaseOutSine, HideAngel3DModel);
    }

    //panel淡出完成
    void PanelFadeOutFinish()
    {
        // This is the callback of the fade-out started in MiniButtonMove. Certain tutorial steps
        // move m_Next to a fixed y and set its clip centre y to the negative of that value. For
        // example, y = 670 goes with clip y = -670, which keeps the clip window in place on
        // screen.
        if (m_Next != null)
        {
            //設定位置
            //如果拉出第一次新手TUTORIAL
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI)
            {
                m_Next.transform.localPosition = new Vector3(m_Next.transform.localPosition.x,
                                                             670.0f, m_Next.transform.localPosition.z);

                m_Next.clipRange = new Vector4(0, -670.0f, m_Next.clipRange.z, m_Next.clipRange.w);
            }
            else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK)
            {
                m_Next.transform.localPosition = new Vector3(m_Next.transform.localPosition.x,
                                             900.0f, m_Next.transform.localPosition.z);

                m_Next.clipRange = new Vector4(0, -900.0f, m_Next.clipRange.z, m_Next.clipRange.w);

            }
            else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING)
            {
                m_Next.transform.localPosition = new Vector3(m_Next.transform.localPosition.x,
                                                             2325.0f, m_Next.transform.localPosition.z);

                m_Next.clipRange = new Vector4(0, -2325.0f, m_Next.clipRange.z, m_Next.clipRange.w);
            }
            //淡入下一個
            CSFunctionScript.BlendingToOne(m_Next, "alpha", 0.5f, EaseType.EaseOutSine, PanelFadeInFinish);

            // The item count panel fades in and out together with the item panel.
            if (m_Next == m_ItemPanel)
            {
                CSFunctionScript.BlendingToOne(m_ItemCountPanel, "alpha", 0.5f, EaseType.EaseOutSine);
            }

            // m_Current switches when the fade-in starts, not when it ends.
            m_Current = m_Next;
        }
    }

    //panel淡入完成
    void PanelFadeInFinish()
    {
        CSFadeMaskButtonScript.Enable(false);
    }

    //移動選單
    void MiniButtonMove(CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE type)
    {
        //如果是目前的則不理他
        if (m_CurrentButtonType == type)
        {
            return;
        }

        m_CurrentButtonType = type;

        //開啟下一個
        //泳衣
        if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.BIKINI)
        {
            m_Next = m_BikiniPanel;

            //顯示天使模型的展示
            ShowAngel3DModel(true);
        }
        //泳圈
        else if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.SWIMRING)
        {
            m_Next = m_SwimringPanel;

            //顯示天使模型的泳圈展示
            ShowAngel3DModel(false);
        }
        //道具
        else if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ITEM)
        {
            m_Next = m_ItemPanel;

            //顯示天使模型的展示
            ShowAngel3DModel(true);
        }
        // 天使
        else if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL)
        {
            m_Next = m_AngelPanel;

            //顯示天使模型的展示
            ShowAngel3DModel(true);
        }

        // Fades the current panel out, with the mask blocking input. Its callback,
        // PanelFadeOutFinish, then shows m_Next.
        if (m_Current != null)
        {
            CSFadeMaskButtonScript.Enable(true);
            CSFunctionScript.BlendingToZero(m_Current, "alpha", 0.5f, EaseType.EaseOutSine, PanelFadeOutFinish);
            if (m_Current == m_ItemPanel)
            {
                CSFunctionScript.BlendingToZero(m_ItemCountPanel, "alpha", 0.5f, EaseType.EaseOutSine);
            }
        }    
    }

    // MAX模式
    void MaxButtonMove()
    { 
        // MAX changes no panel; it only records the type and runs the angel off screen.
        m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.MAX;

        RunOutOfScreen();
    }

    // 選擇預覽，改變假人的泳衣
    public void ChangeBikiniPreView(CSGlobalDefineScript.BIKINI_TYPE type)
    {
        // The preview sprite's scale is set to the atlas sprite's inner width and height, so it
        // shows at that size. The try hint is active only while the saved count of this bikini is
        // 0.
        if (m_BikiniPreView)
        {
            CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().GetBikiniData(type);
            m_BikiniPreView.spriteName = data.m_BikiniIconName;
            m_BikiniPreView.transform.localScale = new Vector3(m_BikiniPreView.GetAtlasSprite().inner.width, 
                                                               m_BikiniPreView.GetAtlasSprite().inner.height, 0);
        }

        if (m_BikiniTry)
        {
            //如果還沒買過
            if (CSSaveDataScript.m_BikiniSaveArray[(int)type].m_Count == 0)
            {
                m_BikiniTry.gameObject.SetActiveRecursively(true);
            }
            else
            {
                m_BikiniTry.gameObject.SetActiveRecursively(false);
            }
        }
    }

	// 選擇預覽，改變假人
	public void ChangeSwimringiPreView(CSGlobalDefineScript.SWIMRING_TYPE type)
	{
		// Same as ChangeBikiniPreView, applied to the swimring preview and its try hint.
		if (m_SwimringPreView)
		{
            CSDataBaseScript.CSSwimringData data = CSDataBaseScript.GetInstance().GetSwimringData(type);
			m_SwimringPreView.spriteName = data.m_SwimringIconName;
			m_SwimringPreView.transform.localScale = new Vector3(m_SwimringPreView.GetAtlasSprite().inner.width, 
                                                                m_SwimringPreView.GetAtlasSprite().inner.height, 0);
		}

        if (m_SwimringTry)
        {
            //如果還沒買過
            if (CSSaveDataScript.m_SwimringSaveArray[(int)type].m_Count == 0)
            {
                m_SwimringTry.gameObject.SetActiveRecursively(true);
            }
            else
            {
                m_SwimringTry.gameObject.SetActiveRecursively(false);
            }
        }
	}
}
