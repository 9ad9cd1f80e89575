/*
 * Runs in both edit and play mode and prepares one slide pipe segment. Awake records the segment
 * as the shared end point when its name contains ENDpoint_door and it holds a CSFinishLineScript,
 * and OnDestroy clears that record. Start swaps two named materials for m_material, clears the
 * link fields, and puts the pipe on the water-slide layer that the obstacle spawner raycasts
 * against. It also adds a MeshCollider when none exists, and finds or creates the left dummy and
 * finds the right one.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("SlidingAngel/CSSlidePipeScript")]
public class CSSlidePipeScript : MonoBehaviour {

	public enum DUMMY_TYPE
	{
		LEFT, RIGHT, 
	}
	
	public Material m_material;
	public CSPipeDummyScript m_leftDummy;
	public CSPipeDummyScript m_rightDummy;
	
	public CSPipeDummyScript m_prevLink;
	public CSSlidePipeScript m_nextLink;
	public CSSlidePipeScript m_nextRightLink;

	/// <summary>
	/// Static and shared by every pipe; if several segments qualify, the last one to run Awake
	/// wins.
	/// </summary>
	private static CSSlidePipeScript s_endPoint = null;

	private static bool IsEditor()
	{
        return Application.isEditor;
	}
	
	public static Transform GetEndPoint()
	{
		return s_endPoint ? s_endPoint.transform : null;
	}
	
	// Use this for initialization
	void Awake () 
	{
		if (name.Contains("ENDpoint_door") && GetComponentInChildren<CSFinishLineScript>())
		{
			s_endPoint = this;
		}
	}


	void Start ()
	{
		if (m_material)
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in renderers)
			{
				if (r.sharedMaterial && r.sharedMaterial != m_material)
				{
					// Only renderers using one of these two material names are switched, so other
					// materials on the pipe keep their own.
					if (r.sharedMaterial.name == "NEW_SILDPIPEMat" || r.sharedMaterial.name == "NEW_SILDPIPE_rowMat")
					{
						r.sharedMaterial = m_material;
					}
				}
			}
		}
		
		// The links are reset on every Start, including in edit mode, so no values set in the
		// inspector survive into play.
		m_prevLink = null;
		m_nextLink = null;
		m_nextRightLink = null;

		gameObject.layer = (int)CSGlobalDefineScript.GAMELAYER_TYPE.WATERSLIDECOLLIDE_LAYER;

		if( GetComponentInChildren< MeshCollider >() == null )
		{
			MeshFilter meshFilter = GetComponentInChildren< MeshFilter >();
			if( meshFilter )
			{
				meshFilter.gameObject.AddComponent< MeshCollider >();
				meshFilter.gameObject.layer = (int)CSGlobalDefineScript.GAMELAYER_TYPE.WATERSLIDECOLLIDE_LAYER;
			}
		}
		
		m_leftDummy = GetDummy(DUMMY_TYPE.LEFT);
		if (m_leftDummy == null)
		{
			GameObject go = new GameObject(GetDummyName(DUMMY_TYPE.LEFT));
			go.transform.parent = transform;
			// A missing left dummy is created 30 units back along the pipe's local Z and linked to
			// this pipe; a missing right dummy is left null.
			go.transform.localPosition = new Vector3(0, 0, -30f);
			m_leftDummy = go.AddComponent<CSPipeDummyScript>();
			m_leftDummy.m_pipe = this;
		}
	
		m_rightDummy = GetDummy(DUMMY_TYPE.RIGHT);
	}
		
	void Update()
	{
	}

	void OnDestroy()
	{
		if (s_endPoint == this)
		{
			s_endPoint = null;
		}
	}
	
	public CSPipeDummyScript GetDummy(DUMMY_TYPE linkDummy)
	{
		Transform child = FindChild(transform, GetDummyName(linkDummy));
		return child ? child.GetComponent<CSPipeDummyScript>() : null;
	}

	/// <summary>
	/// Follows m_nextLink until the last segment; a null pipe returns null.
	/// </summary>
	static CSSlidePipeScript GetTailPipe( CSSlidePipeScript pipe )
	{
		while( pipe && pipe.m_nextLink )
		{
			pipe = pipe.m_nextLink;
		}
		return pipe;
	}
	
	static string GetDummyName(CSSlidePipeScript.DUMMY_TYPE linkDummy)
	{
		switch (linkDummy)
		{
		case DUMMY_TYPE.LEFT:		return "dummy_left";
		case DUMMY_TYPE.RIGHT:		return "dummy_right";
		default:					return null;
		}
	}
	

	/// <summary>
	/// Searches depth-first through the whole hierarchy below tr, excluding tr itself, and returns
	/// the first name match; a null name returns null.
	/// </summary>
	static Transform FindChild(Transform tr, string name)
	{
		if (name == null) return null;
		foreach (Transform t in tr)
		{
			if (t.name == name) return t;
			Transform r = FindChild(t, name);
			if (r != null) return r;
		}
		return null;
	}
}
