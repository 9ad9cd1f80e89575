/*
 * A placeholder in the level spawns one obstacle at Start. It takes the pose from its own renderer
 * or, failing that, from its children, then hides those placeholder visuals. Next it instantiates
 * the prefab, copies in the tutorial settings, tilts the obstacle's up axis to the slide surface
 * below, and parents it here.
 */
using UnityEngine;

public class CSObstacleSpawnScript : MonoBehaviour
{
	public CSObstacleScript			m_obstaclePrefab;
	public float					m_tutorialTime;
	public CSTutorialHintScript.UI_POINTER				m_tutorialPointer;
	public string					m_tutorialHint = string.Empty;
	
	Vector3							m_createPosition = Vector3.zero;
	Quaternion						m_createRotation = Quaternion.identity;
	
	void Start ()
	{
		if( animation )
		{
			// Any animation is removed before the pose is read.
			DestroyImmediate( animation );
		}	
		if (renderer) 
		{
			m_createPosition = transform.position;
			m_createRotation = transform.rotation;
			renderer.enabled = false;
		}
		else
		{
			// With several children, the pose of the last child iterated wins.
			foreach( Transform tr in transform )
			{
				m_createPosition = tr.position;
				m_createRotation = tr.rotation;
				tr.gameObject.active = false;
			}
		}
		CreateObstacle();	
	}
	
	public void CreateObstacle()
	{
		if( m_obstaclePrefab == null )
		{
			return;
		}
		
		CSObstacleScript gameObstacle = Instantiate( m_obstaclePrefab ) as CSObstacleScript;
		if( gameObstacle )
		{
			gameObstacle.m_tutorialTime = m_tutorialTime;
			gameObstacle.m_tutorailHint = m_tutorialHint;
			gameObstacle.m_tutorialPointer = m_tutorialPointer;
			gameObstacle.transform.position = m_createPosition;
			gameObstacle.transform.rotation = m_createRotation;
			
			// find surface normal		
			RaycastHit hit;
			// Casts 5 units down from one unit above the spawner, against the water-slide layer
			// only. On a hit, the surface normal becomes the obstacle's up while keeping the
			// spawner's forward; on a miss, the stored rotation stays.
			if( Physics.Raycast( transform.position + Vector3.up, -Vector3.up, out hit, 5.0f, ( 1 << (int)CSGlobalDefineScript.GAMELAYER_TYPE.WATERSLIDECOLLIDE_LAYER ) ) )
			{
				gameObstacle.transform.rotation = Quaternion.LookRotation( transform.forward, hit.normal );
			}
			
			gameObstacle.transform.parent = transform;
		}
	}
}
