/*
 * When a player-layer collider crosses this trigger and the static flag is unset, it shows failure
 * during sliding play. Otherwise it sets the flag, which ignores later crossings.
 */
using UnityEngine;

public class CSSlidingLineScript : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == (int)CSGlobalDefineScript.GAMELAYER_TYPE.PLAYERCOLLIDE_LAYER && CSGamePlayModule.m_EnterSlidingLine == false) {
			GameObject module =  CSModuleSystemInterface.Instance.CurrentModule();
			CSGamePlayModule gameModule = module.GetComponent<CSGamePlayModule>();
			if(gameModule != null && gameModule.PlayType == CSGamePlayModule.PLAY_TYPE.SLIDING) {
				CSHUDScript.EnableFail(true);
			} else {
				CSGamePlayModule.m_EnterSlidingLine = true;
			}
		}
	}
}
