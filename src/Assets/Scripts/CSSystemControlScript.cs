/*
 * Handles app-wide memory and pause behaviour: it forces garbage collection every 60 frames, frees
 * unused assets on memory warnings, and on application pause freezes an active gameplay session
 * behind the pause HUD before freeing memory.
 */
using UnityEngine;

public class CSSystemControlScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Runs on frames 60, 120, 180 and so on, regardless of frame rate.
        if (Time.frameCount % 60 == 0)
        {
            System.GC.Collect();
        }
	}

    /// <summary>
    /// Has no caller among these scripts; it is reached by name through a message.
    /// </summary>
    void ReceiveMemoryWarning(string message)
    {
        FreeMemory();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            int index = CSModuleSystemInterface.Instance.CurrentModuleIndex();
            switch (index)
            {
                // Auto-pause applies only in the gameplay module after the tutorial has ended,
                // once sliding has started and the game is not already paused or frozen.
                case (int)CSGlobalDefineScript.GAMEMODULE_TYPE.GAMEPLAY_MODULE:
                    {
                        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
                        {
                            GameObject gameobj = GameObject.FindGameObjectWithTag("GamePlayer");
                            if (gameobj)
                            {
                                CSSlidingScript sliding = gameobj.GetComponent<CSSlidingScript>();
                                if (sliding.IsStart && !CSHUDScript.CheckPause() && Time.timeScale != 0.0f)
                                {
                                    //Pause game.
                                    CSHUDScript.EnablePause(true);
                                    Time.timeScale = 0.0f;
                                }
                            }
                        }

                    }
                    break;
            }
            // Memory is freed on every pause, whatever module is current.
            FreeMemory();

        }
    }


    private static void FreeMemory()
    {
        //Unload unused assets.
        Resources.UnloadUnusedAssets();

        //GC collect.
        System.GC.Collect();
    }
}
