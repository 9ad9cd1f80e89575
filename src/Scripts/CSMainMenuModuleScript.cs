/*
 * Main-menu module. Entering shows the menu background, accessory buttons and main menu, plus the
 * tutorial sub-panel while the tutorial is unfinished. Leaving hides the sub-panel, main menu,
 * game logo background, accessory buttons and menu background.
 */
using UnityEngine;

/// <summary>
/// 主选单模块脚本.
/// </summary>
public class CSMainMenuModuleScript : CSModuleBaseScript
{
	#region 初始化函数
	/// <summary>
	/// 第一次执行的时候要做的动作
	/// </summary>
	public override void DoFirstRun()
	{
		CSPanelControllerScript.ShowGameMenuBG();
		CSPanelControllerScript.ShowAccessoryButtonPanel();
		CSPanelControllerScript.ShowMainMenu();

		//还没看过教学就显示教学页面
		if (!CSSaveDataScript.m_IsTutorialOver)
		{
			CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.TUTORIAL_PANEL);
		}
	}

	/// <summary>
	/// 最后一次执行的时候要做的动作
	/// </summary>
	public override void DoLastRun()
	{
		CSPanelControllerScript.HideSubPanel();
		CSPanelControllerScript.HideMainMenu();
		CSPanelControllerScript.HideGameLogoBG();
		CSPanelControllerScript.HideAccessoryButtonPanel();
		CSPanelControllerScript.HideGameMenuBG();
	}
	#endregion
}
