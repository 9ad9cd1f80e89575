// Stand-in for NGUI 2.x's layout components: UIRoot, UIAnchor (uiCamera), UIStretch (style) and UIViewport (sourceCamera).
// Nothing is drawn, so they only hold what the game sets.
using UnityEngine;

public class UIRoot : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Both }

	public Style style;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
