/*
 * Runs the timed posing and shot grading of the capture screen. Start shuffles the selected
 * bikini's pose indices into a random order. After ShowUI's fade-in, Update changes pose every
 * m_TimeScale seconds and keeps the static m_Enable flag set for one second; a timing circle then
 * shrinks from 1.5 to 0.3 over 2 seconds. CameraShot grades a shot by the circle's current size
 * and shows the matching label. The static fields pass the current attribute, rank and pose index
 * to other scripts, such as the camera button that stamps them onto each captured photo.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CSCapturePanelControlScript : MonoBehaviour 
{
    /// <summary>
    /// Statics shared with other scripts: the attribute of the current pose and the rank of the
    /// last shot, read when a photo is stored.
    /// </summary>
    public static CSGlobalDefineScript.ATTRIBUTE_TYPE   m_AttributeType  = CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX;
    public static CSGlobalDefineScript.PHOTORANK_TYPE   m_PhotoRank      = CSGlobalDefineScript.PHOTORANK_TYPE.MAX;
    /// <summary>
    /// True for the first second after each pose change. While it is set, shutter clicks are
    /// ignored and the timing circle is not yet playing.
    /// </summary>
    public static bool      m_Enable    = false;
    public static int       s_PoseIndex = 0;
    
    /// <summary>
    /// Seconds between pose changes.
    /// </summary>
    public float        m_TimeScale = 4.0f;
    public UIPanel      m_MyPanel = null;
    public UIButton     m_TakePictureButton = null;
    public UISprite     m_TimingCircle = null;
    public GameObject   m_TimingCircleRoot = null;
    /// <summary>
    /// Number of pose changes since Start, reported with each shot.
    /// </summary>
    public int          m_ChangePoseCount = 0;

    public bool         m_IsTest = false;
    public UILabel      m_Excellent = null;
    public UILabel      m_Great = null;
    public UILabel      m_Good = null;
    public UILabel      m_Bad = null;
    public UILabel      m_Miss = null;
    public CSSparkScript        m_Sparking = null;

    protected Color     m_FadeOutColor = new Color( 1, 1, 1, 0 );
    protected float     m_Timer = 0;
    protected float     m_LoveTimer = 0;
    protected CSAngelScript     m_AngelScript = null;
    
    protected bool                          m_IsStart = false;
    /// <summary>
    /// m_PoseOrderList holds the shuffled pose indices; m_PoseOrderTemp is the scratch pool the
    /// shuffle draws from.
    /// </summary>
    protected List<int>                     m_PoseOrderList = new List<int>();
    protected List<int>                     m_PoseOrderTemp = new List<int>();
    protected int                           m_CurrentPoseIndex = 0;
    protected CSDataBaseScript.CSBikiniData m_BikiniData = null;
    void Start()
    {

        CSSaveDataScript.m_GameplayPhotoPluse = 0;
        this.m_AngelScript = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();

        this.m_TimingCircleRoot.SetActiveRecursively(false);

        this.m_PoseOrderList.Clear();
        this.m_PoseOrderTemp.Clear();

        this.m_BikiniData = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
        if (this.m_BikiniData != null)
        {
            for (int i = 0; i < this.m_BikiniData.m_BikiniPoseData.Length; ++i)
            {
                this.m_PoseOrderTemp.Add(i);
            }

            // Moves a random remaining index into the order list until the pool is empty.
            // Random.Range with int bounds excludes the upper bound, hence lastIdx + 1. With three
            // poses the order could come out as 2, 0, 1.
            while (this.m_PoseOrderTemp.Count > 0)
            {
                int lastIdx = this.m_PoseOrderTemp.Count - 1;
                int randomIdx = Random.Range(0, lastIdx + 1);
                this.m_PoseOrderList.Add(this.m_PoseOrderTemp[randomIdx]);
                this.m_PoseOrderTemp.RemoveAt(randomIdx);
            }
        }

        this.m_CurrentPoseIndex = 0;
        s_PoseIndex = this.m_PoseOrderList[this.m_CurrentPoseIndex];
        // The panel starts invisible and the button disabled until ShowUI's fade-in ends in
        // UIFadeInOver.
        this.m_MyPanel.alpha = 0;
        this.m_TakePictureButton.isEnabled = false;

        this.m_ChangePoseCount = 0;
    }


	void Update () 
    {
        if ( this.m_IsStart == false )
        {
            return;
        }

        // Timer based on Time.time: with 4 seconds and a start at t=10, poses change at 14, 18 and
        // so on, and the circle is hidden before each new pose.
        if(Time.time - this.m_Timer >= m_TimeScale ) 
        {
            this.m_TimingCircleRoot.SetActiveRecursively(false);

            this.m_Timer = Time.time;
            ChangePose();

            m_Enable = true;
            m_LoveTimer = Time.time;

        }

        if (m_Enable)
        {
            // One second after a pose change the flag clears and the shrinking circle starts.
            if (Time.time - m_LoveTimer >= 1)
            {
                m_Enable = false;
                LoveTimingPlay();
            }
        }
	}

    private void ChangePose()
    {
        s_PoseIndex = this.m_PoseOrderList[this.m_CurrentPoseIndex];
        // s_PoseIndex and the pose data both come from the current shuffled position before it
        // advances.
        CSDataBaseScript.CSBikiniPoseData poseData = this.m_BikiniData.m_BikiniPoseData[this.m_PoseOrderList[this.m_CurrentPoseIndex]];
        if (poseData.m_AttributeType == CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE)
        {
            this.m_AngelScript.PlayMoeShowPose((CSGlobalDefineScript.MOEPOSE_TYPE)poseData.m_Index);
        }
        else if(poseData.m_AttributeType == CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE)
        {
            this.m_AngelScript.PlayCreaviveShowPose( (CSGlobalDefineScript.CREAVIVEPOSE_TYPE)poseData.m_Index );
        }
        else if (poseData.m_AttributeType == CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY)
        {
            this.m_AngelScript.PlaySexyShowPose((CSGlobalDefineScript.SEXYPOSE_TYPE)poseData.m_Index);
        }
        else if (poseData.m_AttributeType == CSGlobalDefineScript.ATTRIBUTE_TYPE.ART)
        {
            this.m_AngelScript.PlayArtShowPose((CSGlobalDefineScript.ARTPOSE_TYPE)poseData.m_Index);
        }

        CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);

        // A pose matching the referee's preferred attribute gets the other circle sprite at a
        // slightly larger size, 365 instead of 344.
        if (refereeData.m_Prefer == poseData.m_AttributeType)
        {
            this.m_TimingCircle.spriteName = "UICamTap_line01";
            this.m_TimingCircle.transform.localScale = new Vector3(365, 365, 0);
        }
        else
        {
            this.m_TimingCircle.spriteName = "UICamTap_line02";
            this.m_TimingCircle.transform.localScale = new Vector3(344, 344, 0);
        }

        m_AttributeType = poseData.m_AttributeType;
        this.m_CurrentPoseIndex++;
        // Wraps to the start, so poses repeat in the same shuffled order.
        if ( this.m_CurrentPoseIndex >= this.m_PoseOrderList.Count )
        {
            this.m_CurrentPoseIndex = 0;
        }

        this.m_ChangePoseCount++;
    }

    public void ShowUI()
    {
        // The end of the fade calls UIFadeInOver, which starts the timer and the first pose.
        CSFunctionScript.BlendingToOne(this.m_MyPanel, "alpha", 0.75f, EaseType.EaseOutSine, UIFadeInOver, 0);
    }

    public void HideUI()
    {
        CSFunctionScript.BlendingToZero(this.m_MyPanel, "alpha", 0.5f, EaseType.EaseOutSine,null, 0);
    }

    public void HideAndDestroy()
    {
        // Destroys this panel's object once alpha reaches zero.
        CSFunctionScript.BlendingToZero(this.m_MyPanel, "alpha", 0.5f, EaseType.EaseOutSine, FadeOutFinish, 0);
    }

    private void FadeOutFinish()
    {
        Destroy(this.gameObject);
    }

    private void UIFadeInOver()
    {
        // Starts the pose cycle; Update does nothing until m_IsStart is set here.
        this.m_Timer = Time.time;
        ChangePose();
        this.m_IsStart = true;

        m_Enable = true;
        m_LoveTimer = Time.time;
        this.m_TakePictureButton.isEnabled = true;
    }

    private void LoveTimingFinish()
    {
    }

    public void LoveTimingPlay()
    {
        this.m_TimingCircleRoot.SetActiveRecursively(true);
        // Scale runs from 1.5 down to 0.3 over 2 seconds, and CameraShot grades against this
        // value.
        this.m_TimingCircleRoot.transform.localScale = Vector3.one * 1.5f;
        CSFunctionScript.LocalScaleTo(m_TimingCircleRoot.transform, new Vector3(0.3f, 0.3f, 0f), 2.0f, EaseType.EaseOutSine, LoveTimingFinish, 0.0f);
    }

    private void ChangeToNextPose()
    {
    }


    public void CameraShot()
    {
        this.m_TimingCircleRoot.SetActiveRecursively(false);
        CSCaptrueAppreciatScript script = null;
		int plus;
        // Grade bands on the circle's x scale, centred on 0.6. From 0.55 to 0.65 is excellent
        // (40); 0.1 further either side is great (30); 0.2 further is good (20); anything else is
        // bad (0). For example, a click at scale 0.7 gives great and 30. The circle is hidden
        // first, but its scale can still be read.
        if (this.m_TimingCircleRoot.transform.localScale.x >= 0.55f
            && this.m_TimingCircleRoot.transform.localScale.x < 0.65f)
        {
            m_PhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT;
            script = this.m_Excellent.GetComponent<CSCaptrueAppreciatScript>();
            plus = 40;
        }
        else if ((this.m_TimingCircleRoot.transform.localScale.x >= 0.45f && this.m_TimingCircleRoot.transform.localScale.x < 0.55f)
            || (this.m_TimingCircleRoot.transform.localScale.x >= 0.65f && this.m_TimingCircleRoot.transform.localScale.x < 0.75f))
        {
            m_PhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.GREAT;
            script = this.m_Great.GetComponent<CSCaptrueAppreciatScript>();
            plus = 30;
        }
        else if ((this.m_TimingCircleRoot.transform.localScale.x >= 0.35f && this.m_TimingCircleRoot.transform.localScale.x < 0.45f)
            || (this.m_TimingCircleRoot.transform.localScale.x >= 0.75f && this.m_TimingCircleRoot.transform.localScale.x < 0.85f))
        {
            m_PhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.GOOD;
            script = this.m_Good.GetComponent<CSCaptrueAppreciatScript>();
            plus = 20;
        }
        else
        {
            m_PhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.BAD;
            script = this.m_Bad.GetComponent<CSCaptrueAppreciatScript>();
            plus = 0;
        }

		// The spark count is plus / 4 with integer division: 10, 7, 5 or 0.
		script.FadeIn( plus );
        if (this.m_Sparking != null)
        {
            this.m_Sparking.Sparking(plus / 4, m_TimingCircleRoot.transform.localPosition, Vector3.zero);
        }

        CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
        // Sends the rank, the pose numbers, the pose-change count and whether the angel's pose
        // index equals the referee's preferred attribute to the event handler.
        CSFlurryEventHandler.Instance.Photo_Shutter(m_PhotoRank.ToString(), m_AngelScript.PoseIndex + m_AngelScript.PoseLevelIndex, m_ChangePoseCount, m_AngelScript.PoseIndex == (int)refereeData.m_Prefer);
		
    }

    private void ScorePlusTempFinish()
    {
    }

}
