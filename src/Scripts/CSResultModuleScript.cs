using UnityEngine;

/// <summary>
/// 结果模块脚本.
/// </summary>
public class CSResultModuleScript : CSModuleBaseScript
{
    #region 初始化函数
    /// <summary>
    /// 初始化操作
    /// </summary>
	public override void Initial()
	{
        // Destroy calls DestroyScene on this script, so Initial must run before Destroy.
        m_SceneMaanger = GameObject.FindGameObjectWithTag("SceneManager");
        m_SceneManagerScript = m_SceneMaanger.GetComponent<CSSceneManagerScript>();
	}

    /// <summary>
    /// 销毁函数
    /// </summary>
    public override void Destroy()
    {
        //销毁场景
        m_SceneManagerScript.DestroyScene();
    }

    /// <summary>
    /// 第一次执行的时候要做的动作
    /// </summary>
    public override void DoFirstRun()
    {
        CSPanelControllerScript.ShowResult();
    }

    /// <summary>
    /// 最后一次执行的时候要做的动作
    /// </summary>
    public override void DoLastRun()
    {
        // This is null when no UI instance was created, and then only the result panel is hidden.
        if (m_UIInstance != null)
        {
            GameObject.Destroy(m_UIInstance);
        }
        CSPanelControllerScript.HideResult();
    }

    /// <summary>
    /// 操作
    /// </summary>
    public override void DoRun()
    {
    }
    #endregion

	#region 成员属性

    /// <summary>
    /// UI
    /// </summary>
	public GameObject m_UI;

    /// <summary>
    /// UI Instance
    /// </summary>
	protected GameObject m_UIInstance;

    /// <summary>
    /// 角色管理脚本
    /// </summary>
    protected CSAngelScript m_AngelScript;

    /// <summary>
    /// 场景管理对象
    /// </summary>
    protected GameObject m_SceneMaanger;

    /// <summary>
    /// 场景管理脚本
    /// </summary>
    protected CSSceneManagerScript m_SceneManagerScript;

    #endregion
}
