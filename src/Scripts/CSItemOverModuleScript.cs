using UnityEngine;

/// <summary>
/// 道具用完模块脚本.
/// </summary>
public class CSItemOverModuleScript : CSModuleBaseScript
{
	#region 初始化函数
	/// <summary>
	/// 第一次执行的时候要做的动作
	/// </summary>
	public override void DoFirstRun()
	{
		CSPanelControllerScript.ShowItemOver();
	}

	/// <summary>
	/// 最后一次执行的时候要做的动作
	/// </summary>
	public override void DoLastRun()
	{
		CSPanelControllerScript.HideSubPanel();
		CSPanelControllerScript.HideItemOver();
	}
	#endregion
}
