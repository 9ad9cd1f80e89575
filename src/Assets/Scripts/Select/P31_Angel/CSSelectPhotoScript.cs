/*
 * Acts as one selectable photo thumbnail. SetPhotoType stores the photo's attribute, rank and pose
 * and updates the rank badge. Clicking publishes the texture, attribute and rank through static
 * fields, saves the photo to the album, and fades into the result module. It also advances the
 * tutorial or logs the pick. FadeInFinish is the fade-in callback that switches module,
 * unregisters itself and starts a 0.5 second fade-out.
 */
using UnityEngine;

public class CSSelectPhotoScript : MonoBehaviour
{
	public UITexture m_Photo;
	public UISprite m_PhotoFrame;
	
	public CSGlobalDefineScript.ATTRIBUTE_TYPE m_AttributeType = CSGlobalDefineScript.ATTRIBUTE_TYPE.ART;
	public CSGlobalDefineScript.PHOTORANK_TYPE m_PhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT;
	
	public UISprite m_RankSprite;
	public GameObject m_ShinningObject;
	
	public int m_PoseIndex = 0;
	
	protected Color m_TextEffectColor = new Color(0.392156862f, 0.392156862f, 0.392156862f, 1.0f);
	
	void	OnClick()
	{
		if(m_Photo== null)
			return;
		
		// The cast yields null when the material's _MainTex is not a Texture2D.
		CSScreenShotDataScript.m_SelectTexture = m_Photo.material.GetTexture("_MainTex") as Texture2D;
		
		CSSelectScript.m_SelectPhotoAttribute = m_AttributeType;
		CSSelectScript.m_SelectPhotoRank = m_PhotoRank;
		
		// The album entry is filed under whichever angel and bikini CSSelectScript currently holds
		// as selected.
		SaveForCollect();
		
		// The transition starts only when no fade is running, but the album save above still runs
		// on every click.
		if(CSFadeUIScript.FadeType==CSFadeUIScript.FADE_TYPE.FADE_NONE)
			CSFadeUIScript.CallFadeIn(FadeInFinish, 1.0f);
		
		// The SELECT_PHOTO tutorial step moves on to PRESS_HOME_BUTTON. The tutorial-end event is
		// logged only while the FirstTutorialEnd pref reads 0, and GetInt also returns 0 when that
		// key was never set.
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON;
			CSTutorialStepScript.ChangeStep(false);
			
			if(PlayerPrefs.GetInt("FirstTutorialEnd") == 0)
			{
				CSFlurryEventHandler.Instance.Tutorial01_End();
			}
		}
		else
		{
			CSAngelScript angel = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
			CSDataBaseScript.CSRefereeData refer = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
			// The logged pose is PoseIndex plus PoseLevelIndex, and the flag tells whether the
			// base pose equals the referee's preferred value.
			CSFlurryEventHandler.Instance.Photo_Pick(m_PhotoRank.ToString(), angel.PoseIndex + angel.PoseLevelIndex, angel.PoseIndex == (int)refer.m_Prefer);
		}
	}
	
	void 	FadeInFinish()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.RESULT_MODULE);
		CSFadeUIScript.DestoryFadeInAction(FadeInFinish);
		
		CSFadeUIScript.CallFadeOut(null, 0.5f);
	}
	
	
	public void SetPhotoType(CSGlobalDefineScript.ATTRIBUTE_TYPE attribute, CSGlobalDefineScript.PHOTORANK_TYPE rank, int poseindex)
	{
		m_AttributeType = attribute;
		m_PhotoRank = rank;
		m_PoseIndex = poseindex;
		
		// The fields are stored before this check, so rank and pose are still kept for saving when
		// the badge objects are not assigned.
		if(m_RankSprite ==null || m_ShinningObject ==null)
			return;
		
		// The shine is cleared first so that only EXCELLENT turns it on. A rank other than the
		// three handled ones hides the badge object instead.
		m_ShinningObject.SetActiveRecursively(false);
			
		if(rank == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
		{
			m_RankSprite.spriteName = "UIRank_1";
			m_ShinningObject.SetActiveRecursively(true);
		}
		else if(rank == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
		{
			m_RankSprite.spriteName = "UIRank_2";
		}
		else if(rank == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)
		{
			m_RankSprite.spriteName = "UIRank_3";
		}
		else
			m_RankSprite.gameObject.SetActiveRecursively(false);
	}
	
	public void SaveForCollect()
	{
		Texture2D photo = m_Photo.mainTexture as Texture2D;
		CSPhotoAlbumDataScript.SavePhoto(CSSelectScript.m_SelectAngel.m_AngelType, CSSelectScript.m_SelectBikini.m_BikiniType, m_PoseIndex, photo, m_PhotoRank);
	}
}
