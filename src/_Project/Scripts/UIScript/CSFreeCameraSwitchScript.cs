/*
 * Toggles the main camera's follow-camera lock on click and animates a slider to match. Unlocking
 * sweeps the slider from 0 to 1 and locking sweeps it from 1 to 0, each over 0.25 seconds. Nothing
 * happens if the main camera has no CSFollowCameraScript.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSFreeCameraSwitchScript : MonoBehaviour 
{
    public UISlider         m_Slider = null;


    private void OnClick()
    {
        CSFollowCameraScript script = Camera.mainCamera.GetComponent<CSFollowCameraScript>();

        if (script == null)
            return;

        if (script.LockCamera)
        {
            m_Slider.sliderValue = 0;
            CSFunctionScript.BlendingToOne(this.m_Slider, "sliderValue", 0.25f, EaseType.EaseOutSine, null, 0);
            script.LockCamera = false;
        }
        else
        {
            script.LockCamera = true;
            m_Slider.sliderValue = 1;
            CSFunctionScript.BlendingToZero(this.m_Slider, "sliderValue", 0.25f, EaseType.EaseOutSine, null, 0);
        }
    }
}
