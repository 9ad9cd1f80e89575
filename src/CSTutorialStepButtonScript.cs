/*
 * On click, advances the saved tutorial step, but only if the save data is at the step this button
 * is for. VIEW_REFEREE moves to SELECT_TUTORIAL_SCENELV1 and GET_MISSIONREWARD moves to
 * TASK_COLSE, each followed by CSTutorialStepScript.ChangeStep(true). Clicks at any other step do
 * nothing.
 */
using UnityEngine;

public class CSTutorialStepButtonScript : MonoBehaviour 
{
	public enum BUTTON_TYPE
	{
		VIEW_REFEREE = 0,
		GETREWARD_TEST,
	}
	
	public BUTTON_TYPE m_Button;
	
	private void OnClick()
	{
		
		switch(m_Button)
		{
		case BUTTON_TYPE.VIEW_REFEREE:
			{
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1;
					CSTutorialStepScript.ChangeStep(true);
				}	
			}
			break;
		case BUTTON_TYPE.GETREWARD_TEST:
			{
				if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE;
					CSTutorialStepScript.ChangeStep(true);
				}	
			}
			break;
		}	
		
	}
}
