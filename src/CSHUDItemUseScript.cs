/*
 * One HUD button for a consumable item (bubble, magnet or wing). Start shows the saved count or
 * greys the button when none are left. OnClick asks the player's buff script to apply the item.
 * Only on success does it spend and save one item, then either start an 8-second cooldown or
 * disable the button when the stock runs out. ColdDownFinish re-enables the button.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSHUDItemUseScript : MonoBehaviour 
{
	public CSGlobalDefineScript.ITEM_TYPE m_ItemType;
	
	public UILabel m_ItemCount;
	public UISprite m_BG;
	public UIButton m_Button;
	public UISprite m_Cooldown;
	
	protected CSSlidingScript m_SlidingScript;
	
	protected bool m_IsColdDown = false;

	private void Start()
	{
		GameObject tmpGamePlayer = GameObject.FindGameObjectWithTag("GamePlayer");
		// Without a tagged player the button stays in its default state.
		if(tmpGamePlayer == null)
		{
			return;
		}
		
		m_SlidingScript = tmpGamePlayer.GetComponent<CSSlidingScript>();
		m_Cooldown.alpha = 1.0f;
		m_Cooldown.fillAmount = 0.0f;
		
		int tmpItemCount = CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count;  
		if(tmpItemCount > 0)
		{
			m_ItemCount.text = tmpItemCount.ToString();
		}
		else
		{
			if(gameObject.active)
			{
				DisableButton();
			}
		}
		m_IsColdDown = false;
	}
	
	private void OnClick()
	{
		// Clicks are ignored while paused, before the slide starts, with no stock, or during
		// cooldown.
		if(Time.timeScale <= 0.0f)
		{
			return;
		}
		
		if(!m_SlidingScript.IsStart)
		{
			return;
		}
		if(CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count <= 0)
		{
			return;
		}
		if(m_IsColdDown)
		{
			return;
		}
		
		bool tmpResult = false;
		if(m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE)
		{
			tmpResult = m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.BUBBLE, true);
			CSFlurryEventHandler.Instance.Bubble_Used();
		}
		if(m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE)
		{
			tmpResult = m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.MAGNET, true);
			CSFlurryEventHandler.Instance.Magnet_Used();
		}
		if(m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_WING)
		{
			tmpResult = m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.WING, true);
			CSFlurryEventHandler.Instance.Wing_Used();
		}

		// The count is spent only when AddBuff accepts the item; a rejected buff costs nothing and
		// plays the close sound.
		if(tmpResult)
		{
			CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count -= 1;

			m_ItemCount.text = CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count.ToString();
			
			CSSaveDataScript.SaveItem();
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_USE);
			
			int tmpItemCount = CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count;  
			
			if(tmpItemCount > 0)
			{
				m_ItemCount.text = tmpItemCount.ToString();
				m_Cooldown.color = Color.black;
				m_Cooldown.alpha = 0.5f;
				m_Cooldown.fillAmount = 1.0f;
				// The dark overlay empties from full to zero over 8 s linearly, and the button
				// stays disabled until it completes.
				CSFunctionScript.BlendingToZero(m_Cooldown, "fillAmount", 8.0f, EaseType.Linear, ColdDownFinish);
				m_IsColdDown = true;
				m_Button.isEnabled = false;
			}
			else
			{
				DisableButton();
			}
		}
		else
		{
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.PANEL_CLOSE);
		}
	}
	
	private void ColdDownFinish()
	{
		m_IsColdDown = false;
		m_Button.isEnabled = true;
		m_Cooldown.color = Color.white;
		// The overlay is refilled white and faded out over 0.2 s, giving a short flash that the
		// item is ready.
		m_Cooldown.fillAmount = 1.0f;
		CSFunctionScript.ColorTo(m_Cooldown, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.2f, EaseType.EaseOutSine);
	}
	
	private void DisableButton()
	{
		if(m_Button)
		{
			m_Button.isEnabled = false;
		}
		if(m_BG)
		{
			m_BG.color = Color.gray;
		}
		// The count label is hidden, so an empty item shows no number.
		m_ItemCount.gameObject.SetActiveRecursively(false);
	}
}
