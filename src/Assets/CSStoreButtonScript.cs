/*
 * Store tab button. A click asks the store menu to switch to this button's store type and plays
 * the click sound, and the two move methods, reached by SendMessage, tween the button to its
 * prepare spot or to a fixed focus spot.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSStoreButtonScript : MonoBehaviour
{
	public enum STORE_TYPE
	{
		ANGEL_BUTTON,
		ITEM_BUTTON,
		BIKINI_BUTTON,
		SWIMRING_BUTTON,
		STONE_BUTTON,
	}

	public Vector3 m_InitialPosition;
	public Vector3 m_PreparePosition;
	public CSStoreMenuControlScript m_StoreMenuControlScript;
	public STORE_TYPE m_Type;


	void OnClick()
	{
		if(m_StoreMenuControlScript == null)
			return;
		m_StoreMenuControlScript.ChangeStoreItem(m_Type);
		CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
	}

	void ButtonMoveToPrepare()
	{
		CSResetPositionScript resetPos = GetComponent<CSResetPositionScript>();
		Vector3 addVector3 = Vector3.zero;
		if(resetPos != null){
			// Without a CSResetPositionScript the target is m_PreparePosition alone.
			addVector3 = resetPos.GetOffset();
		}

		Vector3 toPos = m_PreparePosition + addVector3;

		CSFunctionScript.LocalMoveTo(transform, toPos, 1f, EaseType.EaseOutQuad, null, 0f);

	}


	void ButtonMoveToFocus()
	{
		// One fixed local point shared by every store button; the store menu sends the old focus
		// back to prepare before focusing a new one.
		Vector3 toPos = new Vector3(-250, 320, 0);
		CSFunctionScript.LocalMoveTo(transform, toPos, 1f, EaseType.EaseOutQuad, null, 0f);

	}

}
