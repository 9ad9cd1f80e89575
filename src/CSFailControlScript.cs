/*
 * Shows the stage-failed panel over a 3D view of the angel. Start drops the panel in and finds the
 * tagged angel camera and model. ShowAngel3DModel and HideAngel3DModel move the tagged main light
 * between the angel camera and the main camera. CSFailButtonScript hides the model before leaving,
 * and OnDestroy hides it again as a fallback.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSFailControlScript : MonoBehaviour 
{
	public UISprite m_BG;
	
	public GameObject m_Panel;
	
	protected GameObject m_AngelView;
	
	protected CSAngelScript m_AngelScript;
	
	private void OnDestroy()
	{
		HideAngel3DModel();
	}
	
	private void Start()
	{
		// Time scale is reset here and again every frame in Update, so a pause set elsewhere
		// cannot freeze this screen or its tweens.
		Time.timeScale = 1.0f;
		m_BG.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
 		m_Panel.transform.localPosition = new Vector3(0.0f, 500.0f, 0.0f);
		// Panel starts 500 units up and bounces down to the centre over 2 s.
		CSFunctionScript.LocalMoveTo(m_Panel.transform, Vector3.zero, 2.0f, EaseType.EaseOutBounce);
		
		m_AngelView = GameObject.FindGameObjectWithTag("AngelViewCamera");
		GameObject tmpAngel = GameObject.FindGameObjectWithTag("Angel");
		m_AngelScript = tmpAngel.GetComponent<CSAngelScript>();
		
		ShowAngel3DModel();
	}
	
	private void Update()
	{
		Time.timeScale = 1.0f;
	}
	
	public void ShowAngel3DModel()
	{
		// Kills any tweens still moving the angel's parent, so they cannot override the pose set
		// below.
		HOTween.Kill(m_AngelScript.transform.parent);
		m_AngelView.camera.enabled = true;
		
		// change light parent
		GameObject tmpLight = GameObject.FindGameObjectWithTag("MainLight");
		tmpLight.transform.parent = m_AngelView.transform;
		tmpLight.transform.localPosition = Vector3.zero;
		tmpLight.transform.localRotation = Quaternion.identity;
		
		Transform tmpDummy3 = CSFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy3");
		m_AngelScript.gameObject.SetActiveRecursively(true);
		// The parent's local pose is set from Dummy3's world position and rotation.
		m_AngelScript.transform.parent.localPosition = tmpDummy3.position;
		m_AngelScript.transform.parent.localRotation = tmpDummy3.rotation;
	}
	
	public void HideAngel3DModel()
	{
		m_AngelView.camera.enabled = false;
		
		// restore light parent
		GameObject tmpLight = GameObject.FindGameObjectWithTag("MainLight");
		tmpLight.transform.parent = Camera.mainCamera.transform;
		tmpLight.transform.localPosition = Vector3.zero;
		tmpLight.transform.localRotation = Quaternion.identity;
	}
}
