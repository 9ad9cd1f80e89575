/*
 * When tapped, hides the take-picture tutorial, moves the tutorial step to photo selection and
 * ends the player's tutorial.
 */
using UnityEngine;

/// <summary>
/// 拍照教學面板的按鈕: 關閉面板, 教學進到選照片, 飛往攝影棚
/// </summary>
public class CSTakePictureTutorialButtonScript : MonoBehaviour
{
	void OnClick()
	{
		CSPanelControllerScript.HideTakePictureTutorial();

		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO;

		GameObject.FindGameObjectWithTag("GamePlayer").GetComponent<CSSlidingScript>().TakePictureTutorialOver();
	}
}
