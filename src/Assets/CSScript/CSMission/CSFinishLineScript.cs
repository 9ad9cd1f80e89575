/*
 * Tells the current gameplay module to run its SlidingFinish handler when a player-layer collider
 * enters this trigger. This happens only if that module's play type is SLIDING; any other layer or
 * play type is ignored.
 */
using UnityEngine;

public class CSFinishLineScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != (int)CSGlobalDefineScript.GAMELAYER_TYPE.PLAYERCOLLIDE_LAYER)
        {
            return;
        }

        GameObject module = CSModuleSystemInterface.Instance.CurrentModule();
        CSGamePlayModule gameplayModule = module.GetComponent<CSGamePlayModule>();
		if (gameplayModule != null && gameplayModule.PlayType == CSGamePlayModule.PLAY_TYPE.SLIDING)
		{
        	module.SendMessage("SlidingFinish", SendMessageOptions.DontRequireReceiver);
		}
    }
}
