/*
 * Keeps the single mask button in statics so that Enable can show or hide it and switch its input
 * from anywhere. Start switches it off and hides it.
 */
using UnityEngine;

public class CSFadeMaskButtonScript : MonoBehaviour {
    static protected UIButton s_MaskButton;
	static protected GameObject s_ThisGO;
	
    void Start()
    {
        s_MaskButton = GetComponent<UIButton>();
		s_MaskButton.isEnabled = false;
        s_ThisGO = gameObject;
        s_ThisGO.SetActiveRecursively( false );
	}

    static public void Enable( bool enable )
    {
        s_ThisGO.SetActiveRecursively( enable );
        s_MaskButton.isEnabled = enable;
    }
}
