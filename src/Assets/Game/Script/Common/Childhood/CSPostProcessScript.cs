/*
 * Radial blur on a UI quad: RadialBlur swaps the quad's shader and tweens SampleStrength from 0 to
 * the target with HOTween. While the effect is on, Update pushes the value into the material each
 * frame. StopRadialBlur restores the unlit shader and kills the tween. Shaders are looked up in
 * Awake, and the first instance to Start becomes the static instance that the static calls use.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class CSPostProcessScript : MonoBehaviour {
	protected static Shader m_UnlitTexture;
	protected static Shader m_RadialBlur;
	public UITexture m_MainBufferScreenQuad;

	protected float m_SampleStrength;

	// Singleton instance
	protected static CSPostProcessScript m_This;

	public float SampleStrength {
		get { return m_SampleStrength; }
		set { m_SampleStrength = value; }
	}

	protected bool m_IsRadialBlur;

	private void Awake() {
		m_UnlitTexture = Shader.Find("Unlit/Texture");
		m_RadialBlur = Shader.Find("Childhood/RadialBlur_iOS");
	}
	// Use this for initialization
	void Start () {
		if(m_This == null) {
			m_This = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_IsRadialBlur) {
			m_This.m_MainBufferScreenQuad.material.SetFloat("fSampleStrength", m_SampleStrength);
		}
	}

	public static void RadialBlur(float strength, float time) {
		if(m_This == null) {
			return;
		}

		if(m_This.m_MainBufferScreenQuad == null) {
			return;
		}

		m_This.m_MainBufferScreenQuad.material.shader = m_RadialBlur;
		m_This.m_SampleStrength = 0.0f;
		m_This.m_IsRadialBlur = true;

		// Tweens already running on this instance are killed, so a new blur does not fight an
		// earlier one.
		HOTween.Kill(m_This);

		TweenParms parms = new TweenParms ();
		parms.AutoKill (true);
		// HOTween drives the property by name, so renaming SampleStrength breaks the tween.
		parms.Prop ("SampleStrength", strength);
		parms.Ease (EaseType.EaseOutSine);
		HOTween.To (m_This, time, parms);
	}

	public static void StopRadialBlur() {
		if(m_This == null) {
			return;
		}

		m_This.m_IsRadialBlur = false;
		if(m_This.m_MainBufferScreenQuad != null) {
			m_This.m_MainBufferScreenQuad.material.shader = m_UnlitTexture;
		}

		HOTween.Kill(m_This);
	}
}
