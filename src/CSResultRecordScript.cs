/*
 * Animates one result value with HOTween: StartTime or StartValue resets the display to zero and,
 * after a one-second delay, tweens the CurrentTime or CurrentValue property to the target over
 * m_BlendingTime seconds with a sine ease-out. Update writes the animated value to the label each
 * frame in a format chosen by m_RecordType and, for time, combo and score, shows a new-record
 * badge once the record condition holds. When the badge's scale-in finishes, Shake is sent to
 * m_Root.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSResultRecordScript : MonoBehaviour {

	public enum RECORD_TYPE
	{
		TIME = 0,
		COMBO,
		SCORE,
		PHOTO,
		COIN

	}


	public RECORD_TYPE m_RecordType = RECORD_TYPE.TIME;

	public UISprite m_NewRecordSprite = null;
	public GameObject m_Root = null;
	public float m_BlendingTime = 2.0f;						// 數字跳動時間
	public UILabel m_ValueLabel = null; 					// 顯示數字的UILabel

	protected float m_CurrentTime = 0.0f;
	/// <summary>
	/// Previous best passed to StartTime; negative infinity means the badge never shows.
	/// </summary>
	protected float m_RecordTime = 0.0f;
	protected float m_TargetTime = 0.0f;

	protected int m_CurrentValue = 0;
	protected int m_TargetValue = 0;
	/// <summary>
	/// Previous best for combo or score; with the default 99999999 the badge shows only if the
	/// count reaches that value.
	/// </summary>
	protected int m_RecordValue = 0;
	
	protected Vector3 m_NewRecordSize = Vector3.zero;

	/// <summary>
	/// Public so HOTween can tween these values through the property names "CurrentTime" and
	/// "CurrentValue".
	/// </summary>
	public float CurrentTime
	{
		get    { return m_CurrentTime; }
		set    { m_CurrentTime = value; }
	}

	public int CurrentValue
	{
		get    { return m_CurrentValue; }
		set    { m_CurrentValue = value; }
	}

	// Use this for initialization
	void Start()
	{
		if(m_NewRecordSprite)
		{
			m_NewRecordSprite.gameObject.SetActiveRecursively(false);
			// The authored scale is saved before the badge is hidden, since ShowRecord starts it
			// at ten times that scale and shrinks it back.
			m_NewRecordSize = m_NewRecordSprite.transform.localScale;
		}
	}
	
	// Update is called once per frame
	void Update()
	{

		if(m_RecordType == RECORD_TYPE.TIME)
		{
			// Compares the final target, not the animated time, so the badge can appear on the
			// first frame after StartTime while the clock is still counting.
			if(m_TargetTime <= m_RecordTime)
			{
                // The active check keeps the badge animation from restarting every frame once
                // shown.
                if (m_NewRecordSprite && !m_NewRecordSprite.gameObject.active)
                {
                    ShowRecord(m_NewRecordSprite);
                }
			}
			m_ValueLabel.text = CSFunctionScript.TimeFtoS(m_CurrentTime);
		}
		else if(m_RecordType == RECORD_TYPE.COMBO || m_RecordType == RECORD_TYPE.SCORE)
		{
			// Uses the animated value: with an old best of 500 and a new 800, the badge appears
			// once the count passes 500.
			if(m_CurrentValue >= m_RecordValue)
			{
                if (m_NewRecordSprite && !m_NewRecordSprite.gameObject.active)
                {
                    ShowRecord(m_NewRecordSprite);
                }
			}
			m_ValueLabel.text = m_CurrentValue.ToString();
				
		}
		else if(m_RecordType == RECORD_TYPE.PHOTO)
		{
			if(CSHUDScript.m_GameplayFever)
			{
				m_ValueLabel.text = CSSelectScript.m_SelectPhotoRank.ToString();
			}
			else
			{
				m_ValueLabel.text = "----";
			}
                
		}
		else if(m_RecordType == RECORD_TYPE.COIN)
		{
			m_ValueLabel.text = "$" + m_CurrentValue.ToString();
		}

	}


	protected void ShowRecord(UISprite sprite)
	{
		if(sprite == null)
		{
			return;	
		}

		sprite.gameObject.SetActiveRecursively(true);
		sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        sprite.transform.localScale = m_NewRecordSize * 10.0f;
        CSFunctionScript.LocalScaleTo(sprite.transform, m_NewRecordSize, .5f, EaseType.EaseInQuad, NewRecordFinish);
        CSFunctionScript.ColorTo(sprite, Color.white, .5f, EaseType.EaseOutQuad);
    }

    void NewRecordFinish()
    {
        if (m_Root != null)
        {
            m_Root.SendMessage("Shake", SendMessageOptions.DontRequireReceiver);
        }
    }

	public void StartTime(float target, float record = float.NegativeInfinity)
	{
		m_CurrentTime = 0.0f;
		m_TargetTime = target;
		m_RecordTime = record;

        // Kills tweens already on this object so a repeated start does not leave two tweens
        // driving the same property.
        HOTween.Kill(this);

		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("CurrentTime", target);
		parms.Ease(EaseType.EaseOutSine);
		parms.Delay(1.0f);

		HOTween.To(this, m_BlendingTime, parms); 		

	}

	public void StartValue(int target, int record = 99999999)
	{
		m_CurrentValue = 0;
		m_TargetValue = target;
		m_RecordValue = record;

	    HOTween.Kill(this);
		TweenParms parms = new TweenParms();
		parms.AutoKill(true);
		parms.Prop("CurrentValue", target);
		parms.Ease(EaseType.EaseOutSine);
		parms.Delay(1.0f);

		HOTween.To(this, m_BlendingTime, parms); 		
	}

}
