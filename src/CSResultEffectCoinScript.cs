/*
 * Flies a coin sprite toward an end point, starting on a random heading and curving toward the
 * target. Once within 10 units of the target, it hands the sprite back through RestoreCoin.
 */
using UnityEngine;

public class CSResultEffectCoinScript : MonoBehaviour
{

	public UISprite m_Sprite = null;
	public float m_Speed = 10.0f;
	public CSResultCoinScript m_RecultCoinScript = null;

	protected Vector3 m_EndPoint = Vector3.zero;
	protected Vector3 m_MoveDir = Vector3.zero;
	// Use this for initialization
	void Start()
	{
		m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 dir = m_EndPoint - m_Sprite.transform.localPosition;
		// Because this returns first, the alpha below is always 1 on any frame that reaches it.
		if(dir.magnitude <= 10.0f)
		{
			m_RecultCoinScript.RestoreCoin(m_Sprite);
			return;
		}

		m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(dir.magnitude));

		dir.Normalize();
		// The heading turns toward the target a little each frame, so the coin arcs instead of
		// flying straight.
		m_MoveDir = Vector3.Slerp(m_MoveDir, dir, Time.deltaTime * 6.0f);
		m_Sprite.transform.localPosition += (m_MoveDir * m_Speed);

	}

	protected void PlayCoinToPool()
	{
		m_Sprite.color = Color.white;

		// This gives a random starting heading in the XY plane.
		m_MoveDir = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), 0.0f);
		m_MoveDir.Normalize();
		m_Speed = 10.0f;
	}
}
