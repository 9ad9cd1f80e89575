using UnityEngine;

/// <summary>
/// 新手教學步驟
/// 依CSSaveDataScript.m_TutorialStep顯示該步驟的教學指引: 指引為以步驟名稱命名的子物件
/// </summary>
public class CSTutorialStepScript : MonoBehaviour
{
	protected static CSTutorialStepScript m_This = null;

	void Awake()
	{
		m_This = this;
	}

	/// <summary>
	/// 換步驟: 收起目前的指引, next為true時顯示當前步驟的指引
	/// (next為false: 下一步的畫面還沒出來, 由該畫面再呼叫)
	/// </summary>
	public static void ChangeStep(bool next)
	{
		if (m_This == null)
			return;

		string step = CSSaveDataScript.m_TutorialStep.ToString();

		foreach (Transform child in m_This.transform)
		{
			child.gameObject.SetActiveRecursively(next && child.name == step);
		}
	}
}
