/*
 * Module for the server-connection stage. Entering shows the logo and then the connect panel;
 * leaving hides them in reverse order.
 */
using UnityEngine;

/// <summary>
/// 连接服务器模块脚本.
/// </summary>
public class CSConnectServerModuleScript : CSModuleBaseScript
{
	#region 初始化函数
	/// <summary>
	/// 第一次执行的时候要做的动作
	/// </summary>
	public override void DoFirstRun()
	{
		CSPanelControllerScript.ShowLogo();
		CSPanelControllerScript.ShowConnectServer();
	}

	/// <summary>
	/// 最后一次执行的时候要做的动作
	/// </summary>
	public override void DoLastRun()
	{
		CSPanelControllerScript.HideConnectServer();
		CSPanelControllerScript.HideLogo();
	}
	#endregion
}
