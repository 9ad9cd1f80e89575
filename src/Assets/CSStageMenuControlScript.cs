/*
 * Drives a stage menu panel that slides in and out by tweening its local position, and switches
 * between a theme group and a scene group. Start shows the stage item and hides the slider item
 * and the scene group. It also fades in the accessory panel it finds by tag, and OnDestroy fades
 * those same buttons out. FadeIn and FadeOut are reached by SendMessage and send the opposite
 * message to the previous menu. The finish callbacks update the static menu flags on
 * CSPanelControllerScript. The static m_IsThemeSelect records which group is showing and is shared
 * by every instance.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSStageMenuControlScript : MonoBehaviour
{
	public GameObject m_StageItem;
	public GameObject m_SliderItem;
	public GameObject m_TaskButton;
	public GameObject m_OptionButton;
	public GameObject m_BackButton;
	public UISprite m_Background;
	/// <summary>
	/// Static, so the value outlives any one menu instance; ChangeToSceneGroup sets it false and
	/// ChangeToThemeGroup sets it true.
	/// </summary>
	public static bool m_IsThemeSelect = true;

	protected GameObject m_CurrentItem;
	protected GameObject m_PreMenu;
	protected CSAccessoryButtonPanelControlScript m_AccessoryButtonPanelControlScript;

	public GameObject m_ThemeGroup;
	public GameObject m_SceneGroup;

	public GameObject PreMenu
	{
		get{return m_PreMenu;}
		set{m_PreMenu = value;}
	}


	void Start()
	{
		if(m_StageItem != null)
			m_StageItem.SetActiveRecursively(true);

		if(m_SliderItem != null)
			m_SliderItem.SetActiveRecursively(false);

		m_CurrentItem = m_StageItem;


		m_SceneGroup.SetActiveRecursively(false);

		// If no object carries the tag, the panel script stays null and OnDestroy skips the
		// fade-outs.
		GameObject accessoryButtonPanel = GameObject.FindGameObjectWithTag("AccessoryButton");
		if(accessoryButtonPanel != null)
		{
			m_AccessoryButtonPanelControlScript = accessoryButtonPanel.GetComponent<CSAccessoryButtonPanelControlScript>();
			m_AccessoryButtonPanelControlScript.FadeInBack();
			m_AccessoryButtonPanelControlScript.FadeInCoin();
			m_AccessoryButtonPanelControlScript.FadeInDiamond();
			m_AccessoryButtonPanelControlScript.FadeInOption();
		}

	}

	void OnDestroy()
	{
		if(m_AccessoryButtonPanelControlScript == null)
			return;
		m_AccessoryButtonPanelControlScript.FadeOutBack();
		m_AccessoryButtonPanelControlScript.FadeOutCoin();
		m_AccessoryButtonPanelControlScript.FadeOutDiamond();
		m_AccessoryButtonPanelControlScript.FadeOutOption();
	}

	void FadeIn()
	{
		// Slides to the resting spot (0,0,30) over 0.75 s; IsMenuFading stays true until
		// FadeInFinish runs at the end of the tween.
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0f, 0f, 30f), 0.75f, EaseType.EaseOutQuad, FadeInFinish,0f);
		if(m_PreMenu != null){
			m_PreMenu.SendMessage("FadeOut");
		}
		CSPanelControllerScript.IsMenuFading = true;
	}

	void FadeOut()
	{
		// Leaves to x = -1500; FadeOutFinish then destroys the object, which in turn runs
		// OnDestroy and fades the accessory buttons out.
		CSFunctionScript.LocalMoveTo(transform, new Vector3(-1500f,0f, 30f), 0.75f, EaseType.EaseInQuad, FadeOutFinish,0f);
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
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.THEME_MENU;
	}

	void ChangeToSceneGroup(CSGlobalDefineScript.SCENE_TYPE type)
	{
		m_ThemeGroup.SetActiveRecursively(false);
		m_SceneGroup.SetActiveRecursively(true);
		// Looked up only after the scene group was activated above, and assumed to exist among its
		// children.
		CSLevelItemManagerScript levelItemManagerScript = m_SceneGroup.GetComponentInChildren<CSLevelItemManagerScript>();
		levelItemManagerScript.InitialItem(type);

		m_IsThemeSelect = false;
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.LEVEL_MENU;
	}

	void ChangeToThemeGroup()
	{
		m_ThemeGroup.SetActiveRecursively(true);
		m_SceneGroup.SetActiveRecursively(false);
		m_IsThemeSelect = true;

		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.THEME_MENU;
	}

	void FadeOutFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0f, -1500f, 30f), 1f, EaseType.EaseInQuad, null, 0f);
	}

	void FadeInFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform, new Vector3(0f, 0f, 30f), 1f, EaseType.EaseInQuad, null, 0f);
	}

}
