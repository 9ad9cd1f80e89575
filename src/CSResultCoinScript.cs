/*
 * Counts a result coin bonus up on screen and fires a coin effect for each step. StartAddCoin
 * stores the base total and the bonus and arms a one-second delay. Update then adds 10 to the
 * shown bonus every third frame, playing a coin flight from the icon to the end marker through the
 * effect panel that Start finds by tag. Counting stops once the bonus is reached. The label shows
 * base plus counted bonus every frame.
 */
using UnityEngine;

public class CSResultCoinScript : MonoBehaviour {
	
	public UILabel m_CoinText = null;
	public GameObject m_CoinIcon = null;
	public GameObject m_EndCoin = null;
	

	public Vector3 m_StartPosition = Vector3.zero;
	public Vector3 m_EndPosition = Vector3.zero;

	protected int m_CurrentCoin = 0;
	protected int m_PluseCoin = 0;
	protected int m_TempCoin = 0;
	protected bool m_IsPluse = false;
	protected bool m_IsDelay = false;

	protected CSEffectPanelContorlScript m_Effect = null;
	protected float m_Timer = 0.0f;

	void Awake()
	{
		m_TempCoin = 0;
		m_CurrentCoin = CSSaveDataScript.m_TotalCoins;
		m_IsPluse = false;

	}

	void Start()
	{
		// Adding the parent's local offset puts both points one level up the hierarchy, where the
		// effect panel plays its coins.
		m_EndPosition = m_EndCoin.transform.localPosition + m_EndCoin.transform.parent.localPosition;
		m_StartPosition = m_CoinIcon.transform.localPosition + m_CoinIcon.transform.parent.localPosition;


		m_Effect = GameObject.FindGameObjectWithTag("UIEffect").GetComponent<CSEffectPanelContorlScript>();
    }

	void Update()
	{
		// 延遲啟動
		if(m_IsDelay && Time.time - m_Timer >= 1.0f)
		{
			m_IsPluse = true;
			m_IsDelay = false;
		}

		// For example, a bonus of 35 takes four steps: 10, 20, 30, then 40 clamped to 35, with one
		// coin effect per step.
		if(m_IsPluse && (Time.frameCount % 3) == 0)
		{
			m_TempCoin += 10;
			// Positions are recomputed each step so the coin follows the icon and marker if they
			// move.
			m_EndPosition = m_EndCoin.transform.localPosition + m_EndCoin.transform.parent.localPosition;
			m_StartPosition = m_CoinIcon.transform.localPosition + m_CoinIcon.transform.parent.localPosition;

			m_Effect.PlayCoinToPool(m_StartPosition, m_EndPosition);
			if(m_TempCoin >= m_PluseCoin)
			{
				m_TempCoin = m_PluseCoin;
				m_IsPluse = false;

			}
		}

		m_CoinText.text = (m_CurrentCoin + m_TempCoin).ToString();

    }

	public void StartAddCoin(int current, int pluse)
	{
		m_CurrentCoin = current;
		m_PluseCoin = pluse;
		m_TempCoin = 0;
		m_IsPluse = false;
		// Counting starts only after Update sees one second pass since this timestamp.
		m_IsDelay = true;
		m_Timer = Time.time;
	}

	public void RestoreCoin(UISprite sprite)
	{
	}
}
