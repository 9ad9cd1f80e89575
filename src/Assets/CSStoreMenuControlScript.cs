/*
 * Runs the store menu: five store panels, each with a tab button, and one panel-button pair
 * current at a time. Start activates the angel store and focuses its button, while the other
 * buttons and the frame move to their prepare spots. ChangeStoreItem, called from
 * CSStoreButtonScript clicks, swaps the current pair. FadeIn and FadeOut slide the whole menu
 * vertically and tell the previous menu to step aside or return. The finish callbacks set the
 * shared fading flag and menu type, or destroy the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSStoreMenuControlScript : MonoBehaviour
{
	public GameObject m_AngelStore;
	public GameObject m_ItemStore;
	public GameObject m_BikiniStore;
	public GameObject m_SwimringStore;
	public GameObject m_StoneStore;

	public GameObject m_AngelButton;
	public GameObject m_ItemButton;
	public GameObject m_BikiniButton;
	public GameObject m_SwimringButton;
	public GameObject m_StoneButton;

	public GameObject m_BackButton;

	public GameObject m_ButtonFrame;
	
	/// <summary>
	/// Set to the angel store in Start and afterwards replaced only by one of the five panels;
	/// ChangeStoreItem hides it before switching.
	/// </summary>
	protected GameObject m_CurrentStore;
	/// <summary>
	/// The button currently at the focus spot; it is sent back to its prepare spot before another
	/// takes its place.
	/// </summary>
	protected GameObject m_CurrentButton;

	protected GameObject m_PreMenu;

	public GameObject PreMenu
	{
		get{return m_PreMenu;}
		set{m_PreMenu = value;}
	}


	void Start()
	{
		m_AngelStore.SetActiveRecursively(true);
		m_ItemStore.SetActiveRecursively(false);
		m_BikiniStore.SetActiveRecursively(false);
		m_SwimringStore.SetActiveRecursively(false);
		m_StoneStore.SetActiveRecursively(false);
		m_CurrentStore = m_AngelStore;

		m_AngelButton.SendMessage("ButtonMoveToFocus");
		m_ItemButton.SendMessage("ButtonMoveToPrepare");
		m_BikiniButton.SendMessage("ButtonMoveToPrepare");
		m_SwimringButton.SendMessage("ButtonMoveToPrepare");
		m_StoneButton.SendMessage("ButtonMoveToPrepare");
		// The frame gets the same message as the buttons, so it needs a component that handles
		// ButtonMoveToPrepare, or Unity's SendMessage logs an error.
		m_ButtonFrame.SendMessage("ButtonMoveToPrepare");
		m_CurrentButton = m_AngelButton;
	}

	public void ChangeStoreItem(CSStoreButtonScript.STORE_TYPE type)
	{
		// Each branch returns early when that store is already shown, so clicking the focused tab
		// again does nothing. Otherwise the old button goes to prepare and the old panel is hidden
		// before the new pair is stored.
		if(type == CSStoreButtonScript.STORE_TYPE.ANGEL_BUTTON)
		{
			if(m_CurrentStore == m_AngelStore)
				return;

			m_CurrentButton.SendMessage("ButtonMoveToPrepare");
			m_CurrentStore.SetActiveRecursively(false);
			m_CurrentStore = m_AngelStore;
			m_CurrentButton = m_AngelButton;
		}
		else if(type == CSStoreButtonScript.STORE_TYPE.ITEM_BUTTON)
		{
			if(m_CurrentStore == m_ItemStore)
				return;

			m_CurrentButton.SendMessage("ButtonMoveToPrepare");
			m_CurrentStore.SetActiveRecursively(false);
			m_CurrentStore = m_ItemStore;
			m_CurrentButton = m_ItemButton;
		}
		else if(type == CSStoreButtonScript.STORE_TYPE.BIKINI_BUTTON)
		{
			if(m_CurrentStore == m_BikiniStore)
				return;

			m_CurrentButton.SendMessage("ButtonMoveToPrepare");
			m_CurrentStore.SetActiveRecursively(false);
			m_CurrentStore = m_BikiniStore;
			m_CurrentButton = m_BikiniButton;
		}
		else if(type == CSStoreButtonScript.STORE_TYPE.SWIMRING_BUTTON)
		{
			if(m_CurrentStore == m_SwimringStore)
				return;

			m_CurrentButton.SendMessage("ButtonMoveToPrepare");
			m_CurrentStore.SetActiveRecursively(false);
			m_CurrentStore = m_SwimringStore;
			m_CurrentButton = m_SwimringButton;
		}
		else if(type == CSStoreButtonScript.STORE_TYPE.STONE_BUTTON)
		{
			if(m_CurrentStore == m_StoneStore)
				return;

			m_CurrentButton.SendMessage("ButtonMoveToPrepare");
			m_CurrentStore.SetActiveRecursively(false);
			m_CurrentStore = m_StoneStore;
			m_CurrentButton = m_StoneButton;
		}


		// For a value matching no branch, nothing is hidden and the current pair is simply
		// reactivated and refocused.
		m_CurrentStore.SetActiveRecursively(true);
		m_CurrentButton.SendMessage("ButtonMoveToFocus");
	}

	void FadeIn()
	{
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0f, 0f, 30f), 0.75f, EaseType.EaseOutQuad, FadeInFinish, 0f);
		if(m_PreMenu != null){
			// The previous menu gets FadeOutForStore here, not the FadeOut the stage menu sends.
			m_PreMenu.SendMessage("FadeOutForStore");
		}
		CSPanelControllerScript.IsMenuFading = true;
	}

	void FadeOut()
	{
		// Leaves upward to y = 1500, where the stage menu leaves to the left; FadeOutFinish then
		// destroys this object.
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0f,1500f, 30f), 0.75f, EaseType.EaseInQuad, FadeOutFinish, 0f);
		if(m_PreMenu != null){
			m_PreMenu.SendMessage("FadeIn");
		}
	}

	void FadeOutFinish()
	{
		Destroy(gameObject);
	}

	void FadeInFinish()
	{
		CSPanelControllerScript.IsMenuFading = false;
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.STORE_MENU;
	}
}
