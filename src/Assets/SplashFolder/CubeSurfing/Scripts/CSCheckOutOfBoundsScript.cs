/*
 * Watches the sliding player each late frame between Enable and Disable. It raycasts down to the
 * slide collider layer, turns water sparks on when close to the surface, and fails the run once
 * the player has been drifting away from the slide for more than 1.6 s. After the tutorial it
 * shows the fail HUD and freezes time; during the tutorial it fades to the result module instead.
 */
using UnityEngine;
using System.Collections;

public class CSCheckOutOfBoundsScript : MonoBehaviour 
{

	private CSSlidingScript m_sliding;
	private float m_lastY;
	private float m_lastDistance;
	private float m_outOfBoundsTime;

	private bool m_start;

	// Use this for initialization
	void Start () 
	{
		m_sliding = GetComponent<CSSlidingScript>();
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		if (!m_start)
		{
			return;
		}

		float currentDistance = CheckDistanceToGround();
		m_sliding.EnableWaterSpark(currentDistance < 1);

		// The timer resets while rising, within 5 units of the slide, or within 10 and getting
		// closer. Otherwise it accumulates.
		if (transform.position.y > m_lastY || currentDistance < 5.0f || (currentDistance < 10.0f && currentDistance < m_lastDistance))
		{
			m_outOfBoundsTime = 0;
		}
		else
		{
			m_outOfBoundsTime += Time.deltaTime;
		}

		m_lastDistance = currentDistance;
		m_lastY = transform.position.y;

		if (m_outOfBoundsTime > 1.6f)
		{
			// Clearing m_start makes the failure fire only once until Enable is called again.
			m_start = false;
			m_outOfBoundsTime = 0.0f;
			m_sliding.Fail();

            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
            {
                StartCoroutine(WaitFail());
            }
            else
            {
    			CSFadeUIScript.Instance.SetActiveRecursively(true);
    			CSFadeUIScript.CallFadeIn(FinishForRetry, 1.0f);

    			CSAudioManager.PlaySound(2);
            }
		}
	}

    IEnumerator WaitFail()
    {
        CSHUDScript.EnableFail(true);
        
        yield return new WaitForSeconds(1.0f);

        // Freezes the game after the fail HUD has shown for 1 s.
        Time.timeScale = 0.0f;
    }

	void FinishForRetry ()
	{
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.RESULT_MODULE);

		CSFadeUIScript.DestoryFadeInAction(FinishForRetry);
		CSFadeUIScript.CallFadeOut (null);
	}

	/// <summary>
	/// Casts four rays from 0.5 units above the player (centre, 0.1 to each side, 1 forward). Any
	/// hit under 2 returns at once; otherwise it returns the nearest hit, or Infinity if nothing is
	/// hit.
	/// </summary>
	float CheckDistanceToGround()
	{
		RaycastHit hitInfo;
		float distance = Mathf.Infinity;
		Vector3 direction = -Vector3.up;

		Vector3[] sourceArray = new Vector3[]
		{
			transform.position + new Vector3(0, 0.5f, 0),
			transform.position + transform.right * 0.1f  + new Vector3(0, 0.5f, 0),
			transform.position + transform.right * -0.1f + new Vector3(0, 0.5f, 0),
			transform.position + transform.forward * 1   + new Vector3(0, 0.5f, 0),
		};

		foreach (Vector3 source in sourceArray)
		{
			if (Physics.Raycast(source, direction, out hitInfo, Mathf.Infinity, 1 << (int)CSGlobalDefineScript.GAMELAYER_TYPE.WATERSLIDECOLLIDE_LAYER))
			{
				if (hitInfo.distance < 2.0f)
					return hitInfo.distance;
				if (distance > hitInfo.distance)
					distance = hitInfo.distance;
			}
		}

		return distance;
	}

	public void Enable()
	{
		// Resets the timer and history so the first check compares against the current height.
		m_start = true;

		m_lastDistance = 0;
		m_outOfBoundsTime = 0;
		m_lastY = transform.position.y;
	}

	public void Disable()
	{
		m_start = false;

		m_lastDistance = 0;
		m_outOfBoundsTime = 0;
		m_lastY = transform.position.y;
	}
}
