/*
 * Drives the photo-selection screen built after capture. Once the tutorial has ended, Start and
 * OnDestroy call showAppMaBanner on the current Android activity with true and then false, for as
 * long as this screen exists. SetSelectPhotoAttribute copies the attribute, rank, pose and texture
 * of three captured photos into this screen's three slots. FadeIn fades the photo panels in one
 * after another, fills in the referee face and description, and advances the tutorial when it is
 * on the photo-selection step.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSSelectPhotoControlScript : MonoBehaviour 
{
    public CSSelectPhotoScript[]    m_SelectPhotoScript = null;
    public UISprite                 m_RefereeFace = null;
    public UILabel                  m_RefereeDesc = null;
    
    public UIPanel[]                m_PhotoRootArray = null;
    

    void Start()
    {
        if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
        {
    // Reaches the current activity through Unity's AndroidJavaClass; the using blocks dispose the
    // Java references after the call.
    using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	{
	using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
	
	if (activity != null)
	{
		activity.Call("showAppMaBanner", true);
	}}}
    }

	void OnDestroy()
    {
    	if( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
        {
    	using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	    {
		using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
	
		if (activity != null)
		{
			activity.Call("showAppMaBanner", false);
		}}}
    }

    public void FadeIn()
    {
        for (int i = 0; i < m_PhotoRootArray.Length; i++)
        {
            m_PhotoRootArray[i].alpha = 0;
            // Each panel starts 0.5 seconds after the previous one and fades over 1.5 seconds.
            // With three panels, the last starts at 1.0 seconds and ends at 2.5.
            CSFunctionScript.BlendingToOne(m_PhotoRootArray[i], "alpha", 1.5f, EaseType.EaseOutSine, null, 0.5f * i);
        }
        
        // The referee face and text stay unchanged if the database or the referee entry is
        // missing.
        if (CSDataBaseScript.GetInstance() != null)
        {
            CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
            if (refereeData != null)
            {
                this.m_RefereeFace.spriteName = refereeData.m_RefereePhotoName;
                this.m_RefereeDesc.text = refereeData.m_RefereeDescCHT;
            }
        }

        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO)
        {
            CSTutorialStepScript.ChangeStep(true);
        }
    }

    public void FadeOut()
    {
    }

    private void FadeInFinish()
    {
    }

    private void FadeOutFinish()
    {
    }

    public void SetSelectPhotoAttribute( CSSelectPhotoScript photo1, CSSelectPhotoScript photo2, CSSelectPhotoScript photo3 )
    {
        // Needs at least three entries in m_SelectPhotoScript. The texture swap below follows the
        // same order as Capture in the camera button: deactivate, assign, MarkAsChanged,
        // reactivate.
        m_SelectPhotoScript[0].SetPhotoType(photo1.m_AttributeType, photo1.m_PhotoRank, photo1.m_PoseIndex);
        m_SelectPhotoScript[1].SetPhotoType(photo2.m_AttributeType, photo2.m_PhotoRank, photo2.m_PoseIndex);
        m_SelectPhotoScript[2].SetPhotoType(photo3.m_AttributeType, photo3.m_PhotoRank, photo3.m_PoseIndex);
        NGUITools.SetActive( m_SelectPhotoScript[0].m_Photo.gameObject, false );
        m_SelectPhotoScript[0].m_Photo.mainTexture = photo1.m_Photo.mainTexture;
        m_SelectPhotoScript[0].m_Photo.MarkAsChanged();
        NGUITools.SetActive(m_SelectPhotoScript[0].m_Photo.gameObject, true);

        NGUITools.SetActive(m_SelectPhotoScript[1].m_Photo.gameObject, false);
        m_SelectPhotoScript[1].m_Photo.mainTexture = photo2.m_Photo.mainTexture;
        m_SelectPhotoScript[1].m_Photo.MarkAsChanged();
        NGUITools.SetActive(m_SelectPhotoScript[1].m_Photo.gameObject, true);

        NGUITools.SetActive(m_SelectPhotoScript[2].m_Photo.gameObject, false);
        m_SelectPhotoScript[2].m_Photo.mainTexture = photo3.m_Photo.mainTexture;
        m_SelectPhotoScript[2].m_Photo.MarkAsChanged();
        NGUITools.SetActive(m_SelectPhotoScript[2].m_Photo.gameObject, true);
    }



}
