/*
 * Drives the capture screen's shutter button and its strip of captured photos. A click takes a
 * picture, asks the capture panel to grade the shot and plays the shutter sound. Clicks are
 * accepted at most once per 0.5 seconds and never while the panel's static m_Enable flag is set.
 * Capture puts each texture it receives into the next plane and tags the matching film button with
 * the panel's static attribute, rank and pose. Once CSScreenShotDataScript.m_PictureCount photos
 * are held, a screen fade leads to CaptureFinish, which builds the photo-selection UI from the
 * first three film buttons and hides the capture panel.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSCameraButtonScript : MonoBehaviour 
{
    public UITexture[]              m_Plane = null;
    public GameObject[]             m_FilmButton = null;
    public CSCapturePanelControlScript  m_CapturePanelControlScript = null;


    /// <summary>
    /// Index of the next plane and film button to fill. It only grows, so each slot is filled at
    /// most once.
    /// </summary>
    protected int                   m_CurrentIndex = 0;
    protected CSAngelScript         m_AngelScript = null;
    /// <summary>
    /// Selection UI created by SelectBGFadeInFinish. It is destroyed here and before each
    /// re-creation, so this script holds at most one instance.
    /// </summary>
    protected GameObject            m_SelectPhoto = null;

    /// <summary>
    /// Seconds left before another click is accepted. OnClick sets it to 0.5 and Update counts it
    /// down by frame time.
    /// </summary>
    private float                   m_cooldown = 0;

	void OnDestroy () 
    {
        if (this.m_SelectPhoto != null)
        {
            Destroy(m_SelectPhoto);
        }
	}

    void Start()
    {
        for ( int i = 0; i < m_Plane.Length; ++i )
        {
            // Both branches hide the plane, so every plane starts hidden until Capture gives it a
            // texture.
            if ( i < CSScreenShotDataScript.m_PictureCount )
                m_Plane[i].gameObject.SetActiveRecursively( false );
            else
                m_Plane[i].gameObject.SetActiveRecursively( false );
        }

        this.m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
    }

	void Update () 
    {
	    if (m_cooldown > 0)
	    {
		    m_cooldown -= Time.deltaTime;
	    }
	}

    private void OnClick()
    {
        if ( m_Plane == null || m_Plane.Length == 0 )
            return;
		// m_Enable stays true for the first second after each pose change in the capture panel, so
		// clicks in that window are ignored.
		if ( CSCapturePanelControlScript.m_Enable
	        || m_cooldown > 0)
        {
            return;
        }
		
		m_cooldown = 0.5f;

        CSCameraShotScript.TakePicture();
        m_CapturePanelControlScript.CameraShot();

        CSAudioManager.PlaySound(CSAudioManager.SOUND_TYPE.CameraShutter);
    }

    private void Capture( Texture2D _texture )
    {
        if ( _texture == null )
            return;

        // Photos past the picture count or past the number of planes are dropped without advancing
        // the index.
        if ( this.m_CurrentIndex >= CSScreenShotDataScript.m_PictureCount )
            return;

        if ( this.m_CurrentIndex >= this.m_Plane.Length )
            return;

        // A null plane slot is skipped without advancing, so later photos keep retrying the same
        // index.
        if (m_Plane[m_CurrentIndex] != null)
        {
            NGUITools.SetActive(m_Plane[m_CurrentIndex].gameObject, false);
            m_Plane[m_CurrentIndex].mainTexture = _texture;
            m_Plane[m_CurrentIndex].MarkAsChanged();
            NGUITools.SetActive(m_Plane[m_CurrentIndex].gameObject, true);

            // m_FilmButton is indexed in step with m_Plane, so it needs at least as many entries
            // as there are planes that get filled.
            CSSelectPhotoScript script = m_FilmButton[m_CurrentIndex].GetComponentInChildren<CSSelectPhotoScript>();
            
            if (script)
            {
                script.SetPhotoType(CSCapturePanelControlScript.m_AttributeType, CSCapturePanelControlScript.m_PhotoRank, CSCapturePanelControlScript.s_PoseIndex);
            }
            this.m_CurrentIndex++;
        }

        // Filling the last slot starts the 2-second fade only when no other fade is running.
        if (m_CurrentIndex >= CSScreenShotDataScript.m_PictureCount)
        {
            if (CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
            {
                CSFadeUIScript.Instance.SetActiveRecursively(true);
                CSFadeUIScript.CallFadeIn(FadeInFinish, 2f);
            }
        }
        
    }

    /// <summary>
    /// Runs when the screen is fully covered: the selection UI is swapped in behind the fade, which
    /// then clears over 1 second.
    /// </summary>
    private void FadeInFinish()
    {
        CaptureFinish();
        CSFadeUIScript.DestoryFadeInAction(FadeInFinish);
        CSFadeUIScript.CallFadeOut(null, 1f);
    }

    public void CaptureFinish()
    {
        SelectBGFadeInFinish();
        m_CapturePanelControlScript.HideUI();
    }

    private void FadeIn()
    {
        CSFunctionScript.LocalMoveTo(this.transform, new Vector3(-100, 0, 0), 0.75f, EaseType.EaseOutSine, null, 0);
    }

    private void ChangeModuleFinish()
    {
        CSModuleSystemInterface.Instance.ChangeModule( (int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE );
        CSFadeUIScript.DestoryFadeInAction(ChangeModuleFinish);
        CSFadeUIScript.CallFadeOut(null, 0.5f);
    }

    private void SelectBGFadeInFinish()
    {
        if (this.m_SelectPhoto != null)
        {
            Destroy(m_SelectPhoto);
        }

        // Loads the prefab from a Resources path and places it under the object tagged UIAnchor,
        // at local offset (0, 50, -10).
        Object p = Resources.Load("UI/SelectPhoto2", typeof(GameObject));

        this.m_SelectPhoto = Instantiate(p, Vector3.zero, Quaternion.identity) as GameObject;

        if (this.m_SelectPhoto != null)
        {
            GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");
            this.m_SelectPhoto.transform.parent = anchor.transform;
            this.m_SelectPhoto.transform.localPosition = new Vector3( 0, 50,-10 );
            this.m_SelectPhoto.transform.localScale = Vector3.one;

            CSSelectPhotoControlScript photoCtrl = this.m_SelectPhoto.GetComponent<CSSelectPhotoControlScript>();

            // Reads film buttons 0 to 2 directly, so m_FilmButton needs at least three entries
            // here.
            CSSelectPhotoScript script = m_FilmButton[0].GetComponentInChildren<CSSelectPhotoScript>();
            CSSelectPhotoScript script2 = m_FilmButton[1].GetComponentInChildren<CSSelectPhotoScript>();
            CSSelectPhotoScript script3 = m_FilmButton[2].GetComponentInChildren<CSSelectPhotoScript>();

            photoCtrl.SetSelectPhotoAttribute(script, script2, script3);

            photoCtrl.FadeIn();
        }
    }
}
