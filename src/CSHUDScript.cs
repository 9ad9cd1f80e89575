/*
 * Shows the in-game HUD and lets gameplay code reach it through static methods that act on m_This,
 * the most recently awakened HUD. With no HUD, these calls still change save data and panels; only
 * the widget updates are skipped. The pause flag is static, so a HUD that starts later opens with
 * its pause panel matching the current state. Update redraws the time and hides the ink when its
 * timer runs out.
 */
using UnityEngine;

/// <summary>
/// 遊戲中的HUD
/// </summary>
public class CSHUDScript : MonoBehaviour
{
	public static bool m_GameplayFever = false;

	protected static bool m_IsPause = false;

	protected static CSHUDScript m_This;

	public UILabel m_TimeLabel;				//時間
	public UILabel m_VelocityLabel;			//速度
	public UILabel m_CoinLabel;				//金幣
	public CSHUDScoreScript m_Score;		//分數
	public CSHUDComboScript m_Combo;		//連擊
	public UISprite m_LikeBar;				//喜愛度
	public CSHUDCountDownScript m_CountDown;	//倒數
	public GameObject m_PausePanel;			//暫停面板
	public GameObject m_Ink;				//墨汁
	public GameObject m_Inverse;			//方向相反
	public GameObject m_SlowDown;			//減速

	public float m_InkTime = 3.0f;			//墨汁停留秒數

	protected float m_InkTimer;

	private void Awake()
	{
		m_This = this;
	}

	private void OnDestroy()
	{
		// Only the HUD that holds the reference clears it, so a newer HUD that has already
		// awakened keeps it.
		if (m_This == this)
		{
			m_This = null;
		}
	}

	private void Start()
	{
		m_PausePanel.SetActiveRecursively(m_IsPause);
		m_Ink.SetActiveRecursively(false);
		m_Inverse.SetActiveRecursively(false);
		m_SlowDown.SetActiveRecursively(false);
		m_LikeBar.fillAmount = 0.0f;
		m_CoinLabel.text = CSSaveDataScript.m_GameplayCoins.ToString();
		m_Score.SetScore(CSSaveDataScript.m_GameplayScore, CSSaveDataScript.m_GameplayScore);
	}

	private void Update()
	{
		// m_GameplayTime is in milliseconds; for example, 12345 is shown as "12.35".
		m_TimeLabel.text = (CSSaveDataScript.m_GameplayTime / 1000.0f).ToString("0.00");

		//墨汁時間到自動消失
		if (m_Ink.active)
		{
			m_InkTimer -= Time.deltaTime;
			if (m_InkTimer <= 0.0f)
			{
				m_Ink.SetActiveRecursively(false);
			}
		}
	}

	public static void EnablePause(bool enable)
	{
		m_IsPause = enable;

		if (m_This)
		{
			m_This.m_PausePanel.SetActiveRecursively(enable);
		}
	}

	public static bool CheckPause()
	{
		return m_IsPause;
	}

	/// <summary>
	/// 失敗: 停止滑行並顯示失敗面板
	/// </summary>
	public static void EnableFail(bool enable)
	{
		if (!enable)
		{
			CSPanelControllerScript.HideFail();
			return;
		}

		// If a fail panel is already shown, the fail steps are not repeated.
		if (CSPanelControllerScript.GetPanel(CSGlobalDefineScript.PANEL_TYPE.FAIL_PANEL) != null)
		{
			return;
		}

		GameObject player = GameObject.FindGameObjectWithTag("GamePlayer");
		CSSlidingScript sliding = player.GetComponent<CSSlidingScript>();
		if (sliding.IsStart)
		{
			sliding.Fail();
		}

		// restart is true and loop is false, so the fail music plays once from its start.
		CSAudioManager.PlayMusic((int)CSGlobalDefineScript.MUSIC.FAIL_MUSIC, true, false);
		CSPanelControllerScript.ShowFail();
	}

	public static void SlowDownOnOff(bool on)
	{
		if (m_This)
		{
			m_This.m_SlowDown.SetActiveRecursively(on);
		}
	}

	public static void InverseOnOff(bool on)
	{
		if (m_This)
		{
			m_This.m_Inverse.SetActiveRecursively(on);
		}
	}

	/// <summary>
	/// 吃到金幣: 金幣、連擊、分數與喜愛度
	/// </summary>
	public static void AddCoin()
	{
		CSSaveDataScript.m_GameplayCoins += 1;
		CSSaveDataScript.m_GameplayCombo += 1;
		if (CSSaveDataScript.m_GameplayCombo > CSSaveDataScript.m_GameplayMaxCombo)
		{
			CSSaveDataScript.m_GameplayMaxCombo = CSSaveDataScript.m_GameplayCombo;
		}

		//連擊越高分數越多，雙倍分數時加倍
		int score = CSDataBaseScript.GetInstance().GetBaseLoveValue() * CSSaveDataScript.m_GameplayCombo;
		CSBuffScript buff = GameObject.FindGameObjectWithTag("GamePlayer").GetComponent<CSBuffScript>();
		if (buff.IsBuffExist(CSBuffScript.BUFF_TYPE.DOUBLE_SCORE))
		{
			score *= 2;
		}
		CSSaveDataScript.m_GameplayScore += score;

		//喜愛度，滿了為止
		int feverMax = CSDataBaseScript.GetInstance().GetFeverMax();
		// Fever gains the same score, held within 0 to feverMax; for example, fever 95 plus 30
		// with a maximum of 100 gives 100.
		CSSaveDataScript.m_GameplayFever = Mathf.Clamp(CSSaveDataScript.m_GameplayFever + score, 0, feverMax);

		if (m_This)
		{
			m_This.m_CoinLabel.text = CSSaveDataScript.m_GameplayCoins.ToString();
			m_This.m_Combo.DoCombo();
			m_This.m_Score.SetScore(CSSaveDataScript.m_GameplayScore);
			m_This.m_LikeBar.fillAmount = (float)CSSaveDataScript.m_GameplayFever / feverMax;
		}
	}

	public static void DisableCombo()
	{
		if (m_This)
		{
			m_This.m_Combo.DisableCombo();
		}
	}

	public static void SprayInk()
	{
		if (m_This)
		{
			// Each spray restarts the full m_InkTime countdown that Update runs down.
			m_This.m_InkTimer = m_This.m_InkTime;
			m_This.m_Ink.SetActiveRecursively(true);
		}
	}

	public static void SetVelocity(float velocity)
	{
		if (m_This)
		{
			m_This.m_VelocityLabel.text = ((int)velocity).ToString();
		}
	}

	/// <summary>
	/// 倒數 (3, 2, 1, 0 = GO)
	/// </summary>
	public static void CountDown(int number)
	{
		if (m_This)
		{
			// The sprite name is built from the number; for example, 0 gives "UICountDown0".
			m_This.m_CountDown.m_Sprite.spriteName = "UICountDown" + number;
			m_This.m_CountDown.PlayCountDown();
		}
	}

	public static void TutorialHint(float time, string hint, CSTutorialHintScript.UI_POINTER pointer)
	{
		CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.TUTORIALHINT_PANEL);
		// The hint is written into whatever panel is current after ShowSubPanel.
		GameObject panel = CSPanelControllerScript.GetCurrentPanel();
		if (panel)
		{
			panel.GetComponent<CSTutorialHintScript>().SetContent(time, hint, pointer);
		}
	}
}
