/*
 * Places the camera according to Mode. READY leaves it where it is, TRACKER follows behind the
 * target with damped height and yaw, FLYTOSTAGE trails the target at a fixed offset, and
 * LOOKATSTAGE drifts to a stand point while facing the target. CAMERASHOT eases toward assigned
 * follow and look transforms or hands control to the drag-orbit component, and FLYFAIL only turns
 * to face the target. Start saves the tracker tuning so that SwitchToSlide can restore it after
 * SwitchToFly overwrites it. Update runs a separate one-second fail-water effect cycle.
 */
using UnityEngine;

public class CSFollowCameraScript : MonoBehaviour
{
    public enum MODE
    {
        READY,
        TRACKER,
        CAMERASHOT,
        FLYTOSTAGE,
        FLYFAIL,
		LOOKATSTAGE
    }
	
	/// <summary>
	/// Backing field for Mode; assigning it directly skips the drag-orbit enable/disable that the
	/// property setter performs.
	/// </summary>
	public MODE m_mode;
	public Transform m_Target;
    public Transform m_FollowCamera;						
	public Transform m_LookTarget;			
	public Transform m_StandPoint;			
	
	public GameObject m_FailWater;
	/// <summary>
	/// Time.time when the fail-water cycle last started or switched on; Update measures its
	/// one-second steps from here.
	/// </summary>
	protected float m_Timer;
	
	// For ShotMode
	protected GameObject m_CurrentFollowCamera;				//跟隨的攝影機
	protected GameObject m_CurrentLookTarget;				//凝視中的目標
    protected CSCaptureHandleScript m_DragOrbit;
    /// <summary>
    /// The setter enables the drag-orbit component only for CAMERASHOT and disables it for every
    /// other mode; the component is fetched on demand, so setting Mode before Start still finds it.
    /// </summary>
    public MODE Mode
    {
        get
        {
            return m_mode;
        }
        set
        {
            m_mode = value;

            if (m_DragOrbit == null)
            {
                m_DragOrbit = GetComponent<CSCaptureHandleScript>();
            }

            if (m_mode == MODE.CAMERASHOT)
            {
                m_DragOrbit.enabled = true;
            }
            else
            {
				m_DragOrbit.enabled = false;
            }
        }
    }

    protected CSCaptureGyroScript m_CaptureGyro;


	/// <summary>
	/// Tracker tuning: distance behind the target, extra height above it, per-second lerp rates for
	/// height and yaw, and the look-at offset above the target pivot.
	/// </summary>
	public float distance = 1.0f;
	public float height = 0.2f;
	public float heightDamping = 4.0f;
	public float rotationDamping = 6.0f;
	public float targetHeightOffset = 1.1f;
	
	/// <summary>
	/// Copies of the inspector tuning taken in Start; SwitchToSlide restores them after SwitchToFly
	/// has replaced them.
	/// </summary>
	protected float m_DistanceTemp;
	protected float m_HeightTemp;
	protected float m_HeightDampingTemp;
	protected float m_RotationDampingTemp;
	protected float m_TargetHeightOffsetTemp;
	
	/// <summary>
	/// Smoothed directions for FLYTOSTAGE; SwitchToFly seeds m_TargetDir from the target's forward
	/// so the first frame doesn't swing.
	/// </summary>
	protected Vector3 m_TargetDir;
	protected Vector3 m_LookDir;
	
	protected Vector3 m_TargetPrePos;
	
	/// <summary>
	/// Starts true, so the fail-water cycle also runs once right after the scene starts; Update
	/// clears it when the cycle ends.
	/// </summary>
	protected bool m_IsPlayFailWater = true;
	
    /// <summary>
    /// In CAMERASHOT, true makes the camera ease toward the assigned transforms; false leaves
    /// positioning to the drag-orbit component.
    /// </summary>
    protected bool m_LockCamera = true;
    public bool LockCamera
    {
        get
        {
            return m_LockCamera;
        }
        set
        {
            m_LockCamera = value;
        }
    }
	

    private void Start()
    {
        camera.aspect = (float)Screen.width / Screen.height;

        // Helper objects that hold the eased positions for CAMERASHOT; they are separate scene
        // objects, so OnDestroy removes them with the camera.
        m_CurrentFollowCamera = new GameObject("CurrentFollowCamera");
        m_CurrentLookTarget = new GameObject("CurrentLookTarget");
        m_CurrentFollowCamera.transform.position = Vector3.zero;
        m_CurrentFollowCamera.transform.rotation = Quaternion.identity;
        m_CurrentLookTarget.transform.position = Vector3.zero;
        m_CurrentLookTarget.transform.rotation = Quaternion.identity;

        // Both components must be on this object, because the next line dereferences each one
        // without a null check.
        m_DragOrbit = GetComponent<CSCaptureHandleScript>();
        m_DragOrbit.enabled = false;

        m_CaptureGyro = GetComponent<CSCaptureGyroScript>();
        m_CaptureGyro.enabled = false;
		
		m_DistanceTemp = distance;
		m_HeightTemp = height;
		m_HeightDampingTemp = heightDamping;
		m_RotationDampingTemp = rotationDamping;
		m_TargetHeightOffsetTemp = targetHeightOffset;
    }

    private void OnDestroy()
    {
        Destroy(m_CurrentFollowCamera);
        Destroy(m_CurrentLookTarget);
    }
    private void Update()
    {
		// Example: PlayFailWater at t=10 sets the timer; at t≥11 the object is inactive, so it is
		// switched on and the timer moves to about 11; at t≥12 it is active, so it is switched off
		// and the flag ends the cycle.
		if (m_IsPlayFailWater && Time.time - m_Timer >= 1.0f)
        {
			if (m_FailWater.active)
			{
				m_FailWater.SetActiveRecursively(false);
				m_IsPlayFailWater = false;
			}
			else
			{
            	m_FailWater.SetActiveRecursively(true);
				m_Timer = Time.time;
			}
        }
    }
	
	private void LateUpdate()
	{
		// Nothing moves until a target is assigned.
		if (m_Target == null)
			return;
		
		if (m_mode == MODE.READY)
			return;
		
		if (m_mode == MODE.TRACKER)
		{
			float wantRotationAngle = m_Target.eulerAngles.y;
			float wantedheight = m_Target.position.y + height;

			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			// Each frame, height and yaw cover a fraction damping*deltaTime of the remaining gap;
			// with heightDamping 4 at 60 fps, that is about 6.7% per frame.
			currentHeight = Mathf.Lerp(currentHeight, wantedheight, heightDamping*Time.deltaTime);
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantRotationAngle, rotationDamping*Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			// Put the camera distance units behind the target along the smoothed yaw; height is
			// applied after the slide check below.
			transform.position = m_Target.position;
			transform.position -= currentRotation*Vector3.forward*distance;
			
			Vector3 temp = transform.position;
			
			RaycastHit hit;
			// The ray is cast from the target toward the camera and hits only the water-slide
			// layer; if slide geometry lies between them, the camera height is raised to at least
			// the hit point so the camera is not left under the slide.
			if (Physics.Raycast(m_Target.position, (temp - m_Target.position).normalized, out hit, ((m_Target.position - temp).magnitude), 1 << (int)CSGlobalDefineScript.GAMELAYER_TYPE.WATERSLIDECOLLIDE_LAYER))
			{
				if (currentHeight < hit.point.y)
					currentHeight = hit.point.y;
			}
			
			temp.y = currentHeight;
			
			transform.position = temp;
			
			Vector3 wantedPosition = m_Target.position + Vector3.up * targetHeightOffset;
			
			transform.LookAt(wantedPosition);
		}
		else if(m_mode == MODE.FLYTOSTAGE)
		{
			// Both directions slerp toward the target's forward at a rate of deltaTime per frame,
			// and the camera sits 5 units behind the target along m_TargetDir.
			m_LookDir = Vector3.Slerp(m_LookDir, m_Target.forward, Time.deltaTime);
            m_TargetDir = Vector3.Slerp(m_TargetDir, m_Target.forward, Time.deltaTime * 1.0f);
            var target = m_Target.position;
            transform.position = target + m_TargetDir * -5.0f;
            transform.localRotation.SetLookRotation(m_Target.forward, m_Target.up);
            transform.LookAt(target); 

            m_TargetPrePos = m_Target.position;
		}
		else if(m_mode == MODE.LOOKATSTAGE)
		{
			//站定位置
			transform.position = Vector3.Slerp(transform.position, m_StandPoint.position, Time.deltaTime);
			
            transform.localRotation.SetLookRotation(m_Target.forward, m_Target.up);
			
            // Position slerps toward the stand point at a rate of deltaTime per frame while the
            // camera keeps looking at the target.
            transform.LookAt(m_Target.position);
		}
        else if (m_mode == MODE.CAMERASHOT)
        {
            if (LockCamera)
            {
                if (m_FollowCamera == null || m_LookTarget == null)
                    return;

				// The helpers slerp toward the assigned transforms, so a new shot glides from the
				// previous view instead of cutting.
				m_CurrentFollowCamera.transform.position = Vector3.Slerp(m_CurrentFollowCamera.transform.position, m_FollowCamera.position, Time.deltaTime);
				m_CurrentLookTarget.transform.position = Vector3.Slerp(m_CurrentLookTarget.transform.position, m_LookTarget.position, Time.deltaTime);
				
				transform.position = m_CurrentFollowCamera.transform.position;
				
				transform.LookAt(m_CurrentLookTarget.transform.position);
            }
            else
            {
				if (m_DragOrbit)
					m_DragOrbit.Apply();
            }
        }
        else if (m_mode == MODE.FLYFAIL)
        {
            transform.LookAt(m_Target.position);
        }
    }

    /// <summary>
    /// The call is ignored if either transform is null. The follow helper starts at the camera's
    /// current position so the shot eases in from there, while the look helper jumps straight to
    /// the look point. Setting Mode then enables drag-orbit, which is initialised around the look
    /// transform.
    /// </summary>
    public void ResetForCameraShot(Transform follow, Transform look)
    {
        if (follow == null || look == null)
            return;

        m_FollowCamera = follow;
        m_LookTarget = look;
        m_CurrentFollowCamera.transform.position = transform.position;
        m_CurrentLookTarget.transform.position = look.position;

        Mode = MODE.CAMERASHOT;

		if (m_DragOrbit)
        	m_DragOrbit.Initial(look);
    }

    /// <summary>
    /// Replaces the tracker tuning with fly values and needs m_Target already set; FLYTOSTAGE in
    /// LateUpdate uses its own fixed 5-unit offset.
    /// </summary>
    public void SwitchToFly()
	{
		distance = 5.0f;
		height = 0.0f;
		heightDamping = 0.0f;
		rotationDamping = 0.0f;
		targetHeightOffset = 0.0f;
            
		m_TargetDir = m_Target.forward;
		
        Mode = MODE.FLYTOSTAGE;
	}
	/// <summary>
	/// Undoes SwitchToFly from the copies saved in Start, hides the fail-water object and returns
	/// to tracking.
	/// </summary>
	public void SwitchToSlide()
	{
		distance = m_DistanceTemp;
		height = m_HeightTemp;
		heightDamping = m_HeightDampingTemp;
		rotationDamping = m_RotationDampingTemp;
		targetHeightOffset = m_TargetHeightOffsetTemp;
        m_FailWater.SetActiveRecursively(false);
        Mode = MODE.TRACKER;
	}
	
	/// <summary>
	/// Restarts the Update cycle, so the effect appears about one second after this call and stays
	/// on for about one more second.
	/// </summary>
	public void PlayFailWater()
	{
		m_Timer = Time.time;
		m_IsPlayFailWater = true;
	}
}
