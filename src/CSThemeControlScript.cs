/*
 * Controls the theme menu panel. Start fades the accessory buttons in. OnDestroy fades them out
 * and destroys any object tagged "LevelMenu", so an open level menu does not outlive this menu.
 * FadeIn and FadeOut slide the panel, tell PreMenu to do the opposite, and keep IsMenuFading set
 * and the fade mask enabled until the tween callback clears them. The FromSelect variants slide
 * vertically and forward the same message to the level menu.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSThemeControlScript : MonoBehaviour {
	
	public UIPanel	m_Panel;
	
	public UIPanel	m_ThemePanel;
	
	protected GameObject	m_PreMenu;

	protected CSAccessoryButtonPanelControlScript	m_AccessoryButtonPanelControlScript;

	public GameObject PreMenu
	{
		get{return m_PreMenu;}
		set{m_PreMenu=value;}
	}
	
	private void	Start()
	{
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
	
	private void	OnDestroy()
	{
		if(m_AccessoryButtonPanelControlScript!=null)
		{
	        m_AccessoryButtonPanelControlScript.FadeOutBack();
	        m_AccessoryButtonPanelControlScript.FadeOutCoin();
	        m_AccessoryButtonPanelControlScript.FadeOutDiamond();
	        m_AccessoryButtonPanelControlScript.FadeOutMission();
		}
		
		// Runs even when no accessory panel was found.
		GameObject temp=GameObject.FindGameObjectWithTag("LevelMenu");
		if(temp!=null)
		{
			Destroy(temp);
		}
	}
	
	/// <summary>
	/// Slides to (0,0,30) in 0.75s; FadeInFinish sets MenuType to THEME_MENU.
	/// </summary>
	public void	FadeIn()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0.0f,0.0f,30),0.75f,Holoville.HOTween.EaseType.EaseOutQuad,FadeInFinish);
		if(m_PreMenu!=null)
		{
			m_PreMenu.SendMessage("FadeOut");
		}
		
		CSPanelControllerScript.IsMenuFading=true;
		
		CSFadeMaskButtonScript.Enable(true);
	}
	
	/// <summary>
	/// Slides to x=-1500; FadeOutFinish sets MenuType to MAIN_MENU and destroys this panel.
	/// </summary>
	public void	FadeOut()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(-1500,0,30),0.75f,Holoville.HOTween.EaseType.EaseInQuad,FadeOutFinish);
		if(m_PreMenu!=null)
		{
			m_PreMenu.SendMessage("FadeIn");
		}
		
		CSPanelControllerScript.IsMenuFading=true;
		
		CSFadeMaskButtonScript.Enable(true);
	}
	
	private void	FadeOutFinish()
	{
		CSPanelControllerScript.IsMenuFading=false;
		CSPanelControllerScript.MenuType=CSPanelControllerScript.MENU_TYPE.MAIN_MENU;
		// Destroy takes effect at the end of the frame, so the fade mask is still disabled on the
		// next line.
		Destroy(gameObject);
		CSFadeMaskButtonScript.Enable(false);
	}
	
	private void	FadeInFinish()
	{
		CSPanelControllerScript.IsMenuFading=false;
		CSPanelControllerScript.MenuType=CSPanelControllerScript.MENU_TYPE.THEME_MENU;
		
		CSFadeMaskButtonScript.Enable(false);
	}
	
	/// <summary>
	/// Moves to y=-1500 over 1s with no callback and passes FadeOutFromSelect to the level menu if
	/// one exists.
	/// </summary>
	private void	FadeOutFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0,-1500,30),1.0f,Holoville.HOTween.EaseType.EaseInQuad);
	
	
		GameObject temp=GameObject.FindGameObjectWithTag("LevelMenu");
		if(temp!=null)
		{
			temp.SendMessage("FadeOutFromSelect");
		}
	}
	
	/// <summary>
	/// Mirror of FadeOutFromSelect: returns to (0,0,30) and forwards FadeInFromSelect to the level
	/// menu.
	/// </summary>
	private void	FadeInFromSelect()
	{
		CSFunctionScript.LocalMoveTo(transform,new Vector3(0,0,30),1.0f,Holoville.HOTween.EaseType.EaseInQuad);
		
		GameObject temp=GameObject.FindGameObjectWithTag("LevelMenu");
		if(temp!=null)
		{
			temp.SendMessage("FadeInFromSelect");
		}
	}
}
