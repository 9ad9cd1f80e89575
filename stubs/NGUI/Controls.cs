// Stand-in for NGUI 2.x's UIButton (isEnabled), UIButtonScale and UIButtonOffset (only switched on and off by the game),
// UISlider (sliderValue) and UICheckbox (isChecked).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool m_Enabled = true;

	// Whether the button takes taps: its collider's state when it has one (as in NGUI), else a flag. The host clicks only enabled buttons.
	public bool isEnabled
	{
		get { Collider c = collider; return c != null ? c.enabled : m_Enabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; m_Enabled = value; }
	}
}

public class UIButtonScale : MonoBehaviour { }

public class UIButtonOffset : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;
}
