/*
 * Holds a pipe reference on an object, active in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CSPipeDummyScript : MonoBehaviour {
	public CSSlidePipeScript m_pipe;
	
}
