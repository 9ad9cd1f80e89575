/*
 * Drives the stage (level) menu for one theme. Start passes the stored scene type to ChangeLevel,
 * which shows either the theme lock panel or the level list, depending on whether that theme is
 * bought. It then raises and reddens the matching theme button and lowers and whitens the other
 * three. FadeIn and FadeOut are private and are reached through SendMessage. They slide the menu
 * on or off screen and tell PreMenu to do the opposite, and they keep
 * CSPanelControllerScript.IsMenuFading true until the tween's finish callback runs. The accessory
 * buttons are faded in on Start and faded out on OnDestroy.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class CSStageMenuControlScript2 : MonoBehaviour {
	public CSThemeLockScript m_ThemeLockRoot;
	
	public CSLevelControlScript m_LevelRoot;

	public GameObject m_SeaThemeButton;	
	
	public GameObject m_TitanicThemeButton;
	
	public GameObject m_SkyParkThemeButton;
	
	public GameObject m_GalaxyThemeButton;
	
	/// <summary>
	/// Menu shown before this one; it is told to FadeOut when this menu fades in and to FadeIn when
	/// this one fades out.
	/// </summary>
	protected GameObject	m_PreMenu;

	/// <summary>
	/// Found by tag in Start and stays null if no such object exists, which OnDestroy checks before
	/// fading anything.
	/// </summary>
	protected CSAccessoryButtonPanelControlScript	m_AccessoryButtonPanelControlScript;

	public GameObject PreMenu
	{
		get{return m_PreMenu;}
		set{m_PreMenu=value;}
	}

	/// <summary>
	/// ChangeLevel runs before the accessory lookup and reads
	/// CSSelectScript.m_SelectScene.m_SceneType. When FadeIn is sent right after instantiation it
	/// runs before Start, so the type it stores is the one shown here.
	/// </summary>
	private void	Start()
	{
		ChangeLevel(CSSelectScript.m_SelectScene.m_SceneType);

		GameObject temp=GameObject.FindGameObjectWithTag("AccessoryButton");
		if(temp!=null)
		{
			m_AccessoryButtonPanelControlScript=temp.GetComponent<CSAccessoryButtonPanelControlScript>();
			m_AccessoryButtonPanelControlScript.FadeInBack();
	        m_AccessoryButtonPanelControlScript.FadeInCoin();
	        m_AccessoryButtonPanelControlScript.FadeInDiamond();
	        m_AccessoryButtonPanelControlScript.FadeInMission();
		}
	}
	
	/// <summary>
	/// The early return covers the case where Start found no object tagged "AccessoryButton".
	/// </summary>
	private void	OnDestroy()
	{
		if(m_AccessoryButtonPanelControlScript==null)
		{
			return;
		}
        m_AccessoryButtonPanelControlScript.FadeOutBack();
        m_AccessoryButtonPanelControlScript.FadeOutCoin();
        m_AccessoryButtonPanelControlScript.FadeOutDiamond();
        m_AccessoryButtonPanelControlScript.FadeOutMission();
	}
	
	/// <summary>
	/// Moves the button to the given local position over 0.75s and tints only the first child named
	/// "Background". A button with no such child is moved but not recoloured.
	/// </summary>
	private void	ButtonBlending(GameObject button,Vector3 position,Color color)
	{
		CSFunctionScript.LocalMoveTo(button.transform,position,0.75f,Holoville.HOTween.EaseType.EaseOutQuad);
		foreach(Transform child in button.transform)
		{
			if(child.name.Equals("Background"))
			{
				UISprite sprite=child.GetComponent<UISprite>();
				CSFunctionScript.ColorTo(sprite,color,0.75f,Holoville.HOTween.EaseType.EaseOutQuad);
				break;
			}
		}
	}
	
	/// <summary>
	/// Stores the type globally, then indexes the theme save data by the enum's integer value.
	/// Bought themes show the level panel; the rest show the lock panel for that type.
	/// </summary>
	private void	ChangeLevel(CSGlobalDefineScript.SCENE_TYPE type)
	{
		CSSelectScript.m_SelectScene.m_SceneType=type;
		if(CSSaveDataScript.m_ThemeSceneSaveData[(int)type].m_IsBuy)
		{
			m_ThemeLockRoot.Disable();
			m_LevelRoot.Enable(type);
		}
		else
		{
			m_ThemeLockRoot.Enable(type);
			m_LevelRoot.Disable();
		}
		
		// Each branch lifts the chosen button to y=260 in red and puts the others at y=250 in
		// white, keeping each button's x and z. A type matching none of the four branches, such as
		// the tutorial, leaves the buttons where they are.
		if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA)
		{
			ButtonBlending(m_SeaThemeButton,new Vector3(m_SeaThemeButton.transform.localPosition.x,260,m_SeaThemeButton.transform.localPosition.z),Color.red);
			ButtonBlending(m_TitanicThemeButton,new Vector3(m_TitanicThemeButton.transform.localPosition.x,250,m_TitanicThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_SkyParkThemeButton,new Vector3(m_SkyParkThemeButton.transform.localPosition.x,250,m_SkyParkThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_GalaxyThemeButton,new Vector3(m_GalaxyThemeButton.transform.localPosition.x,250,m_GalaxyThemeButton.transform.localPosition.z),Color.white);
		}
		else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC)
		{
			ButtonBlending(m_SeaThemeButton,new Vector3(m_SeaThemeButton.transform.localPosition.x,250,m_SeaThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_TitanicThemeButton,new Vector3(m_TitanicThemeButton.transform.localPosition.x,260,m_TitanicThemeButton.transform.localPosition.z),Color.red);
			ButtonBlending(m_SkyParkThemeButton,new Vector3(m_SkyParkThemeButton.transform.localPosition.x,250,m_SkyParkThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_GalaxyThemeButton,new Vector3(m_GalaxyThemeButton.transform.localPosition.x,250,m_GalaxyThemeButton.transform.localPosition.z),Color.white);
		}
		else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK)
		{
			ButtonBlending(m_SeaThemeButton,new Vector3(m_SeaThemeButton.transform.localPosition.x,250,m_SeaThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_TitanicThemeButton,new Vector3(m_TitanicThemeButton.transform.localPosition.x,250,m_TitanicThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_SkyParkThemeButton,new Vector3(m_SkyParkThemeButton.transform.localPosition.x,260,m_SkyParkThemeButton.transform.localPosition.z),Color.red);
			ButtonBlending(m_GalaxyThemeButton,new Vector3(m_GalaxyThemeButton.transform.localPosition.x,250,m_GalaxyThemeButton.transform.localPosition.z),Color.white);
		}
		else if(type == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE)
		{
			ButtonBlending(m_SeaThemeButton,new Vector3(m_SeaThemeButton.transform.localPosition.x,250,m_SeaThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_TitanicThemeButton,new Vector3(m_TitanicThemeButton.transform.localPosition.x,250,m_TitanicThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_SkyParkThemeButton,new Vector3(m_SkyParkThemeButton.transform.localPosition.x,250,m_SkyParkThemeButton.transform.localPosition.z),Color.white);
			ButtonBlending(m_GalaxyThemeButton,new Vector3(m_GalaxyThemeButton.transform.localPosition.x,260,m_GalaxyThemeButton.transform.localPosition.z),Color.red);
		}
	}
	 
	/// <summary>
	/// Stores the type but does not call ChangeLevel itself. The tween's FadeInFinish callback
	/// clears IsMenuFading again.
	/// </summary>
	private void	FadeIn(CSGlobalDefineScript.SCENE_TYPE type)
	{
		CSSelectScript.m_SelectScene.m_SceneType=type;
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0.0f,0.0f,30),0.75f,Holoville.HOTween.EaseType.EaseOutQuad,FadeInFinish);
		if(m_PreMenu!=null)
		{
			m_PreMenu.SendMessage("FadeOut");
		}
		
		CSPanelControllerScript.IsMenuFading=true;
	}
	
	/// <summary>
	/// Slides to x=-1500. FadeOutFinish then destroys this object, which triggers OnDestroy's
	/// accessory fade-out.
	/// </summary>
	private void	FadeOut()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(-1500,0,30),0.75f,Holoville.HOTween.EaseType.EaseInQuad,FadeOutFinish);
		if(m_PreMenu!=null)
		{
			m_PreMenu.SendMessage("FadeIn");
		}
		
		CSPanelControllerScript.IsMenuFading=true;
	}
	
	/// <summary>
	/// Both finish callbacks set MenuType to THEME_MENU.
	/// </summary>
	private void	FadeOutFinish()
	{
		CSPanelControllerScript.IsMenuFading=false;
		CSPanelControllerScript.MenuType=CSPanelControllerScript.MENU_TYPE.THEME_MENU;
		Destroy(gameObject);
	}
	
	private void	FadeInFinish()
	{
		CSPanelControllerScript.IsMenuFading=false;
		CSPanelControllerScript.MenuType=CSPanelControllerScript.MENU_TYPE.THEME_MENU;
	}
	
	/// <summary>
	/// Vertical slide over 1s with no callback, so IsMenuFading and MenuType are left untouched.
	/// </summary>
	private void	FadeOutFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0,-1500,30),1.0f,Holoville.HOTween.EaseType.EaseInQuad);
	}
	
	private void	FadeInFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0,0,30),1.0f,Holoville.HOTween.EaseType.EaseInQuad);
	}
}
