/*
 * Builds the mission list. On Start it records the local position of the first child as the origin
 * for rows, destroys that child, and calls Refresh. Refresh looks up the display names in the
 * string table, clears the current rows, and creates one m_TaskContent prefab for each mission
 * from the CSMissionScript singleton. The order is the tutorial mission, the two weekly lookups,
 * the valid daily missions, then the valid challenge missions. Each row gets its mission and
 * category name through CSTaskContentScript.InitialMission, and the box collider is resized to fit
 * the final row count.
 */
using UnityEngine;

public class CSTaskContentManagerScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it refers to the live instance only while this
	/// object exists; if there are two instances, the last one to wake wins.
	/// </summary>
	public static CSTaskContentManagerScript m_Instance = null;
	
	public GameObject m_TaskContent;
	/// <summary>
	/// Step between consecutive rows: row n sits at the first row's position plus n times this
	/// vector.
	/// </summary>
	public Vector3 m_Offset;
	
	public string m_DialyMissionName;
	public string m_ChallengeMissionName;
	public string m_TutorialMissionName;
	public string m_WeeklyMissionName;
	
	/// <summary>
	/// Local position of the placeholder child, captured in Start; Refresh uses it as the position
	/// of row 0.
	/// </summary>
	private Vector3 m_firstpos;
	// Use this for initialization
	void Awake()
	{
		m_Instance = this;
	}
	
	void OnDestroy()
	{
		m_Instance = null;
	}
	
	void Start () 
	{
		Transform item = transform.GetChild(0);
		
		m_firstpos = item.localPosition;
		
		Destroy(item.gameObject);
		
		Refresh();
	}
	
	public void Refresh()
	{
		// The four name fields are overwritten with their string-table results, and these are then
		// passed to each row as its title.
		m_DialyMissionName = CSStringTableManagerScript.GetString(m_DialyMissionName);
		m_ChallengeMissionName = CSStringTableManagerScript.GetString(m_ChallengeMissionName);
		m_TutorialMissionName = CSStringTableManagerScript.GetString(m_TutorialMissionName);
		m_WeeklyMissionName = CSStringTableManagerScript.GetString(m_WeeklyMissionName);
		
		// Destroy is deferred to the end of the frame, so the old rows still exist while the new
		// ones are added; only their removal is pending.
		foreach(Transform item in transform)
			Destroy(item.gameObject);
		CSMissionInfo mission = null;
		CSTaskContentScript content = null;
		// Counts the rows placed so far; it sets each row's position and the collider size.
		int index = 0;
		if(CSMissionScript.Instance.HasTutorialMission())
		{
			mission = CSMissionScript.Instance.GetTutorialMissionInfo();
			GameObject obj = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
			content = obj.GetComponent<CSTaskContentScript>();
			obj.transform.parent = transform;
			obj.transform.localPosition = m_firstpos + m_Offset * index;
			obj.transform.localScale = Vector3.one;
			content.InitialMission(mission,m_TutorialMissionName);
			index++;
		}
		
		
		// The two weekly lookups (true, then false) each add a row only when they return a
		// mission, and both rows use the weekly title.
		mission = CSMissionScript.Instance.GetWeeklyMissionInfo(true);
		if(mission != null)
		{
			GameObject obj = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
			content = obj.GetComponent<CSTaskContentScript>();
			obj.transform.parent = transform;
			obj.transform.localPosition = m_firstpos + m_Offset * index;
			obj.transform.localScale = Vector3.one;
			content.InitialMission(mission,m_WeeklyMissionName);
			index++;
		}
		
		mission = CSMissionScript.Instance.GetWeeklyMissionInfo(false);
		if(mission != null)
		{
			GameObject obj = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
			content = obj.GetComponent<CSTaskContentScript>();
			obj.transform.parent = transform;
			obj.transform.localPosition = m_firstpos + m_Offset * index;
			obj.transform.localScale = Vector3.one;
			content.InitialMission(mission,m_WeeklyMissionName);
			index++;
		}	
		
		// Daily and challenge slots that fail the validity check are skipped without using an
		// index. So the rows stay contiguous: with three slots where only the second is invalid,
		// the rows land at indexes n and n+1.
		for(int i = 0; i < CSMissionScript.Instance.GetDailyMissionCount();i++)
		{
			if(CSMissionScript.Instance.IsDailyMissionValid(i))
			{
				mission = CSMissionScript.Instance.GetDailyMissionInfo(i);
				
				GameObject obj = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
				content = obj.GetComponent<CSTaskContentScript>();
				obj.transform.parent = transform;
				obj.transform.localPosition = m_firstpos + m_Offset * index;
				obj.transform.localScale = Vector3.one;
				content.InitialMission(mission,m_DialyMissionName);
				index++;
			}
		}
	
		for(int i = 0; i < CSMissionScript.Instance.GetChallengeMissionCount(); i++)
		{
			if(CSMissionScript.Instance.IsChallengeMissionValid(i))
			{
				GameObject obj = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
				content = obj.GetComponent<CSTaskContentScript>();
				mission = CSMissionScript.Instance.GetChallengeMissionInfo(i);
				content.InitialMission(mission,m_ChallengeMissionName);
				obj.transform.parent = transform;
				obj.transform.localPosition = m_firstpos + m_Offset * index;
				obj.transform.localScale = Vector3.one;
				index++;
			}
		}
		
		// The collider grows with the row count. For example, m_Offset (0,-100,0) and 5 rows give
		// (0*5*2+700, 100*5*2+600, 0) = (700, 1600, 0). Nothing changes when no BoxCollider is
		// attached.
		BoxCollider boxcollider = GetComponent<BoxCollider>();
		if(boxcollider)
		{
			boxcollider.size = new Vector3(Mathf.Abs(m_Offset.x) * index * 2 + 700, Mathf.Abs(m_Offset.y) * index * 2 + 600, 0);
		}
	}
}
