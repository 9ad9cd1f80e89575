/*
 * Moves the sliding character with a rigidbody. FixedUpdate pushes it forward up to a buff-scaled
 * speed cap and adds sideways force from steering. Update smooths the steering input, turns the
 * body toward its real travel direction, leans it into turns and picks the character's pose.
 * SlidingFinish switches to SLIDING_FINISH, launches the body along a fixed upward direction and
 * puts the follow camera into fly mode. After 7.5 units a fade begins, and its callback restores
 * the saved controller and either starts the picture tutorial or flies to the stage.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class CSSlidingScript : MonoBehaviour
{
    public enum SLIDING_CONTROLLER
    {
        TRACKER,
        SLIDING_FINISH,
    }

    /// <summary>
    /// Base forward speed cap, multiplied by the buff speed factor; Update also uses it as the
    /// per-second rate for turning toward the travel direction.
    /// </summary>
    private const float k_speedLimit = 10.0f;

    /// <summary>
    /// 天使
    /// </summary>
    public Transform m_Angel;

    /// <summary>
    /// 操作方式
    /// </summary>
    public SLIDING_CONTROLLER m_controller;

    /// <summary>
    /// Position at the last heading update; the next travel direction is measured from it.
    /// </summary>
    private Vector3 m_lastPos;

    private float m_direction;

    private float m_inclination;

    private float m_speed;
	
    private bool m_start;

    /// <summary>
    /// 水花
    /// </summary>
    private GameObject m_waterSpark;

    /// <summary>
    /// 轉彎方向 (-1, 0, 1 左、不轉彎、右)
    /// </summary>
    private float m_inputDirection;
	
    /// <summary>
    /// Smoothed steering value in [-1, 1]: negative is left, positive is right.
    /// </summary>
    private float m_horizontal;
	
    private CSAngelScript m_AngelScript;
    private CSBuffScript m_BuffScript;
	
    private CSCheckOutOfBoundsScript m_CheckOutOfBoundsScript;
    private CSCaptureModeScript m_CaptureModeScript;
    public CSFollowCameraScript m_FollowCamera;
	
	/// <summary>
	/// Launch origin and direction saved by SlidingFinish; SlidingWithFinish measures the 7.5-unit
	/// trigger from this point.
	/// </summary>
	private Vector3 m_FinishPoint;
	private Vector3 m_FinishDir;
	
	/// <summary>
	/// Controller in use before SlidingFinish; the fade callback and TakePictureTutorialOver put it
	/// back.
	/// </summary>
	private SLIDING_CONTROLLER m_ControllerType;
	
	private float m_FinishSpeed;
	
	private GameObject m_WaterSpark;
	private GameObject m_SpeedLine;
	
    /// <summary>
    /// 是不是正戴著游泳圈
    /// </summary>
    public bool m_hasSwimRing;

    public CSBuffScript BuffScript
    {
        get
        {
            return m_BuffScript;
        }
    }

    public bool IsStart
    {
        get
        {
            return m_start;
        }
    }

    private void Start()
    {
        if (m_Angel)
        {
            m_Angel.parent = transform;

            m_AngelScript = m_Angel.GetComponent<CSAngelScript>();
        
		    m_CaptureModeScript = m_Angel.GetComponent<CSCaptureModeScript>();
        }

        m_CheckOutOfBoundsScript = GetComponent<CSCheckOutOfBoundsScript>();

        m_BuffScript = GetComponent<CSBuffScript>();

        EnableWaterSpark(false);

        // The body stays kinematic with physics rotation frozen until Play; orientation is set
        // only by code in Update.
        rigidbody.isKinematic = true;
        rigidbody.mass = 45f;
        rigidbody.freezeRotation = true;

        collider.enabled = false;
		
		m_speed = 0.0f;

		
    }

    private void FixedUpdate()
    {
        if (!m_start)
        {
            return;
        }
		
		
		if(m_controller == SLIDING_CONTROLLER.TRACKER)
		{
			//Buff是否暫停
			float factor = m_BuffScript.GetSpeedFactor();
          
	        // A zero factor skips this step, so no force is applied and m_speed keeps its last
	        // value.
	        if (factor == 0)
	        {
	            return;
	        }
			
	        // Only the forward component of velocity counts, so sideways drift doesn't use up the
	        // cap. Example: factor 1.5 gives a cap of 15; below it, 500 N of forward force with no
	        // drag, and at or above it, drag 1 with no push.
	        m_speed = Vector3.Dot(rigidbody.velocity, transform.forward);
			
			if (m_speed < k_speedLimit * factor)
			{
	            rigidbody.AddRelativeForce(0, 0f, 500.0f, ForceMode.Force);
	            rigidbody.drag = 0.0f;
			}
			else
			{
	            rigidbody.drag = 1.0f;
			}
			
			float horizontal = GetHorizontal();
			if (!Mathf.Approximately(horizontal, 0.0f))
			{
				// Sideways acceleration grows with forward speed, so steering has no effect while
				// the body is standing still.
				rigidbody.AddRelativeForce(horizontal * m_speed, 0.0f, 5.0f, ForceMode.Acceleration);
			}
			
		}
    }

    private void Update()
    {
		if (m_start)
		{
			CSHUDScript.SetVelocity(GetSpeed());
			
			if (m_controller == SLIDING_CONTROLLER.TRACKER)
			{
			    UpdateInputControl();
			
			    float speed = GetSpeed();
            	
			    // Below speed 2, the heading is left alone, so tiny movements don't twist the
			    // body. Above it, forward blends toward the flat travel direction at
			    // clamp01(deltaTime*10), about 1/6 per frame at 60 fps.
			    if (speed > 2f)
			    {
			        if (!transform.position.Equals(m_lastPos))
			        {
		                Vector3 newDirection = transform.position - m_lastPos;
		                newDirection.y = 0f;
		                transform.forward = Vector3.Lerp(transform.forward, newDirection.normalized,
		                    Mathf.Clamp01(Time.deltaTime * k_speedLimit));
                    
			            m_direction = transform.rotation.eulerAngles.y;
			            m_lastPos = transform.position;
		            }
			    }
			
			    Vector3 euler = transform.rotation.eulerAngles;
			
			    float horizontal = GetHorizontal();	
			    if (!Mathf.Approximately(horizontal, 0.0f))
			    {
			        // Example: speed 15 gives factor 0.5, so full right steering aims the lean at
			        // -40 degrees. The pull back toward 0 also runs every frame, so while steering
			        // the lean settles short of that target.
			        float factor = Mathf.Clamp01(speed / 30.0f);
				    m_direction += 3.0f * horizontal * factor;
                    m_inclination = Mathf.Lerp(m_inclination, -80.0f * horizontal * factor, Time.deltaTime * 2f);
                }
				m_inclination = Mathf.Lerp(m_inclination, 0f, Time.deltaTime * 2f);   
			
			    euler.z = m_inclination;
			    transform.rotation = Quaternion.Euler(euler);

			    if (!m_BuffScript.CannotChangePose())
			    {
			        if (m_hasSwimRing)
			        {
					    // Swim rings 09, 11, 12 and 13 always use the rocket pose regardless of
					    // steering; other rings and no ring choose forward, left or right from the
					    // sign of the steering value.
					    switch (CSSelectScript.m_SelectSwimring.m_SwimringType)
						{
							case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_09:
							case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_11:
							case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_12:
							case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_13:
								m_AngelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.ROCKET, true);
								break;
							default:
								if(Mathf.Approximately(horizontal, 0.0f))
								{
									m_AngelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.SWIM_RING_FORWARD, true);
								}
								else
								{
									m_AngelScript.PlaySlidingPose((horizontal > 0f) ? CSAngelScript.SLIDING_POSE.SWIM_RING_RIGHT : CSAngelScript.SLIDING_POSE.SWIM_RING_LEFT, true);
								}
								break;
						}
			        }
			        else
			        {
						if(Mathf.Approximately(horizontal, 0.0f))
						{
			            	m_AngelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.FORWARD, true);
						}
						else
						{
							m_AngelScript.PlaySlidingPose((horizontal > 0f) ? CSAngelScript.SLIDING_POSE.RIGHT : CSAngelScript.SLIDING_POSE.LEFT, true);
						}
			        }
			    }
				
			}
		}
		else if(m_controller == SLIDING_CONTROLLER.SLIDING_FINISH)
		{
			// This branch belongs to the m_start check, so the finish motion runs only while the
			// run is stopped and the controller is SLIDING_FINISH.
			SlidingWithFinish();
		}
    }

    private Vector3 GetAcceleration()
    {
        return Input.acceleration;
    }

    private float GetHorizontal()
    {
        // A reverse-control buff mirrors steering for both the force and the pose.
        if (m_BuffScript.IsControlReverse())
        {
            return -m_horizontal;
        }

        return m_horizontal;
    }

    private float GetVerticalInput()
    {
		// Inputs within ±0.05 g count as zero; beyond that the reading is scaled by -4 and
		// clamped, so -0.1 gives 0.4 and 0.3 gives -1.
		if ((Input.acceleration.x > 0.05f) || (Input.acceleration.x < -0.05f))
		{
			return Mathf.Clamp(GetAcceleration().x * -4.0f, -1.0f, 1.0f);
		}
		
        return 0f;
    }

    private float GetHorizontalInput()
    {
		if ((Input.acceleration.y > 0.05) || (Input.acceleration.y < -0.05f))
		{
			return Mathf.Clamp(GetAcceleration().y * -4.0f, -1.0f, 1.0f);
		}
		
        return 0f;
    }

    private void UpdateInputControl()
    {
        if (CSSaveDataScript.m_OptionSaveData.m_UseAccelerometer)
        {
            m_horizontal = GetHorizontalInput();
        }
        else
        {
	        // In button mode the value ramps at 3 per second toward the pressed side and reaches
	        // full lock after 1/3 s. Pressing the opposite side first snaps it to 0, and releasing
	        // ramps it back to 0 without overshooting.
	        if (m_inputDirection < 0)
	        {
	            if (m_horizontal > 0f)
	            {
	                m_horizontal = 0f;
	            }
	            else
	            {
	                m_horizontal = Mathf.Clamp(m_horizontal - Time.deltaTime * 3, -1f, 0f);
	            }
	        }
	        else if (m_inputDirection > 0)
	        {
	            if (m_horizontal < 0f)
	            {
	                m_horizontal = 0f;
	            }
	            else
	            {
	                m_horizontal = Mathf.Clamp(m_horizontal + Time.deltaTime * 3, 0f, 1f);
	            }
	        }
	        else
	        {
	            if (m_horizontal < 0f)
	            {
	                m_horizontal = Mathf.Clamp(m_horizontal + Time.deltaTime * 3, -1f, 0f);
	            }
	            else if (m_horizontal > 0f)
	            {
	                m_horizontal = Mathf.Clamp(m_horizontal - Time.deltaTime * 3, 0f, 1f);
	            }
	        }
        }
    }
	

    /// <summary>
    /// Only the sign of direction matters; UpdateInputControl reads it each frame.
    /// </summary>
    public void InputControl(int direction)
    {
        m_inputDirection = direction;
    }
	
    public void EnableWaterSpark(bool enable)
	{
		// The effect is created once and afterwards only shown or hidden; if creation returns
		// null, the next call tries again.
		if (m_waterSpark == null)
		{
			m_waterSpark = CSEffectManagerScript.PlayEffect((int)CSGlobalDefineScript.EFFECT_TYPE.WATERSPARK_SMALL, transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
            m_waterSpark.transform.localRotation = Quaternion.Euler(0f, 180f, 180f);
		}
		
		if (m_waterSpark)
		{
        	m_waterSpark.SetActiveRecursively(enable);
		}
	}

    public float GetSpeed()
    {
        return m_speed;
    }
	
	public bool IsPlayingSpeedLine()
	{
		return m_BuffScript.IsSpeedUp();
	}

    public void ShowSwimRing()
    {
        // 正戴著游泳圈
        if (m_hasSwimRing)
        {
            if (m_AngelScript.Swimring)
            {
                m_AngelScript.Swimring.SetActiveRecursively(true);
            }
        }
    }
    
    public void HideSwimRing()
    {
        // 正戴著游泳圈
        if (m_hasSwimRing)
        {
            if (m_AngelScript.Swimring)
            {
                m_AngelScript.Swimring.SetActiveRecursively(false);
            }
        }
    }
    
    public void TakeOffSwimRing()
    {
        // This clears the ring flag, then hides and detaches the attached ring. A temporary copy
        // is thrown forward and upward with spin from the character's position and destroyed after
        // one second.
        if (m_hasSwimRing)
        {
            m_hasSwimRing = false;

            if (m_AngelScript.Swimring)
            {
                m_AngelScript.Swimring.SetActiveRecursively(false);
                m_AngelScript.Swimring.transform.parent = null;
                m_AngelScript.Swimring.transform.localPosition = Vector3.zero;
                m_AngelScript.Swimring.transform.localRotation = Quaternion.identity;

                GameObject temp = Instantiate(m_AngelScript.Swimring, m_Angel.position, m_Angel.rotation) as GameObject;
                temp.SetActiveRecursively(true);
                Rigidbody rigidBody = temp.AddComponent<Rigidbody>();
                Vector3 direction = transform.forward + transform.up * 0.5f;
                rigidBody.AddForce(direction.normalized * 400f);
                rigidBody.AddTorque(5000, 0, 5000);
                Destroy(temp, 1f);
            }
        }
    }

    public void SetStartPoint(Transform startPoint)
    {
        // Tweens running on this transform are killed so that they don't move the body away from
        // the new start point; a null start point leaves it at the world origin.
        Holoville.HOTween.HOTween.Kill(transform);

        transform.position = Vector3.zero;

        if (startPoint)
        {
            transform.position = startPoint.position;
            transform.rotation = startPoint.rotation;
        }
    }

    public void Fail()
    {
        // The ring is dropped before Stop, while the body's current orientation is still used for
        // the throw direction.
        m_AngelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.FAIL, true);
        TakeOffSwimRing();
        Stop();
    }

    public void Play()
    {
        // Repeated calls while running are ignored. Steering is reset, and the current heading and
        // position are recorded so the first travel direction is measured from here.
        if (!m_start)
        {
            m_start = true;
			m_inputDirection = 0.0f;
			m_horizontal = 0.0f;
            m_direction = transform.rotation.eulerAngles.y;
            m_lastPos = transform.position;

	        if(m_controller == SLIDING_CONTROLLER.TRACKER)
	        {
	            rigidbody.isKinematic = false;
	            // With mass 45, this 300 impulse gives an initial forward speed of about 6.7.
	            rigidbody.AddRelativeForce(0, 0f, 300f, ForceMode.Impulse);
	        }
			else
			{
				rigidbody.isKinematic = true;
			}

            m_hasSwimRing = true;
            EnableWaterSpark(true);
            m_CheckOutOfBoundsScript.Enable();

            CSMissionScript.Instance.ClearGameplayTempData();
            // The screen is kept awake during the run; Stop restores the system setting.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    public void Stop()
    {
        // Calls while stopped are ignored. Stopping removes all buffs and makes the body
        // kinematic, so it halts in place.
        if (m_start)
        {
            m_start = false;
            rigidbody.isKinematic = true;
            m_BuffScript.RemoveAllBuff();
            EnableWaterSpark(false);
            m_CheckOutOfBoundsScript.Disable();

            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
	
	public void SlidingFinish()
	{
		m_FinishPoint = transform.position;
		// Adding half an up vector to a level forward direction gives a launch angle of about 26.6
		// degrees. The launch speed is twice the last forward speed.
		m_FinishDir = transform.forward + Vector3.up * 0.5f;
		m_FinishDir.Normalize();
		
		m_ControllerType = m_controller;
		m_controller = SLIDING_CONTROLLER.SLIDING_FINISH;
		m_FinishSpeed = GetSpeed() * 2f;
		
		
		m_WaterSpark = CSEffectManagerScript.PlayEffect((int)CSGlobalDefineScript.EFFECT_TYPE.WATERSPARK_LARGE, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
		m_WaterSpark.transform.position = m_FinishPoint;
		
		m_SpeedLine = CSEffectManagerScript.PlayEffect((int)CSGlobalDefineScript.EFFECT_TYPE.SPEEDLINE, Camera.mainCamera.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
		m_SpeedLine.transform.localPosition = new Vector3(0f, 0f, -20f);
		m_SpeedLine.transform.localRotation = Quaternion.identity;
		
        CSPostProcessScript.RadialBlur(2, 0.5f);
		
		//脫掉游泳圈
		TakeOffSwimRing();
		
		// m_FollowCamera must be assigned, because it is dereferenced here without a check.
		m_FollowCamera.SwitchToFly();
		m_AngelScript.PlayFlyPose();
	}
	
	/// <summary>
	/// 飛行攝影棚結束動作
	/// </summary>
	public void SlidingWithFinish()
	{
		Vector3 currentRunDistance = transform.position - m_FinishPoint;
		// Example: a launch speed of 10 reaches 7.5 units after 0.75 s. From then on, each frame
		// parks the camera 3 units ahead along the launch line looking back at the body. The fade
		// starts only if no fade is running, so it doesn't restart on later frames.
		if (currentRunDistance.magnitude >= 7.5f)
		{
			CSFollowCameraScript tempFollowCamera = Camera.mainCamera.GetComponent<CSFollowCameraScript>();
	        tempFollowCamera.Mode = CSFollowCameraScript.MODE.READY;
	        
			Camera.mainCamera.transform.position = transform.position + m_FinishDir * 3f;
			Camera.mainCamera.transform.LookAt(transform.position);
			
	        // FadeOut
	        if (CSFadeUIScript.FadeType == CSFadeUIScript.FADE_TYPE.FADE_NONE)
	        {
	            CSFadeUIScript.Instance.SetActiveRecursively(true);
	            CSFadeUIScript.CallFadeIn(SlidingWithFinishFadeOver, 1f);
	        }
		}

		transform.position += m_FinishDir * Time.deltaTime * m_FinishSpeed;
	}
	
	/// <summary>
	/// 飛行攝影棚結束動作結束
	/// </summary>
    private void SlidingWithFinishFadeOver()
	{
        CSPanelControllerScript.HideHUD();

        // The callback unregisters itself so that a later fade-in doesn't call it again.
        CSFadeUIScript.DestoryFadeInAction(SlidingWithFinishFadeOver);

        // During the first-run tutorial step, the effects are kept and the fly to the stage waits
        // for TakePictureTutorialOver; otherwise the effects are destroyed and the fly starts now.
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN)
        {
			m_controller = m_ControllerType;
			CSPanelControllerScript.ShowTakePictureTutorial();
			CSFadeUIScript.CallFadeOut(null, 2f);
        }
        else
        {
            CSFadeUIScript.CallFadeOut(null, 2f);

			m_controller = m_ControllerType;

            Destroy(m_WaterSpark);
            Destroy(m_SpeedLine);

            m_CaptureModeScript.StartFlyToStage();
        }

        CSAudioManager.PlayMusic((int)CSGlobalDefineScript.MUSIC.CAPTURE_MUSIC, true, true);
	}
	
	/// <summary>
	/// 攝影新手教學結束
	/// </summary>
	public void TakePictureTutorialOver()
	{
		// This finishes the part that the fade callback put off during the tutorial: it restores
		// the controller, removes the finish effects and starts the fly to the stage.
		CSFadeUIScript.CallFadeOut(null, 2f);
		
		m_controller = m_ControllerType;
		
		Destroy(m_WaterSpark);
		Destroy(m_SpeedLine);
		
		m_CaptureModeScript.StartFlyToStage();
	}
}
