/*
 * Spawns particle and sprite-sheet effect prefabs on request through static calls routed to the
 * first manager instance. Each effect is instantiated at the origin or parented to a target, then
 * its whole hierarchy is moved to the 2D or 3D layer. Start finds the matching cameras by tag.
 * Sprite effects are pointed at the chosen camera, and billboarding is turned off for the 2D case.
 */
using UnityEngine;

public class CSEffectManagerScript : MonoBehaviour {
    public enum CAMERA_TYPE
    {
        CAMERA_3D,
        CAMERA_2D
    }

    public string m_3DCameraTagName;
    public string m_2DCameraTagName;
    public GameObject[] m_SurikenEffect;
    public GameObject[] m_HTSpriteEffect;
    public int m_2DLayer;
    public int m_3DLayer;

    protected Camera m_3DCamera;
    protected Camera m_2DCamera;
    /// <summary>
    /// Static handle used by every static Play call; it stays null until Awake runs, so those calls
    /// return null before then.
    /// </summary>
    private static CSEffectManagerScript m_This;

    public Camera Camera3D
    {
        get { return m_3DCamera; }
    }

    public Camera Camera2D
    {
        get { return m_2DCamera; }
    }


    /// <summary>
    /// Only the first instance to wake becomes the handle; later instances keep working but are
    /// never reached through the static calls.
    /// </summary>
    void Awake()
    {
        if (m_This == null)
        {
            m_This = this;
        }
    }

    /// <summary>
    /// A tag with no matching object leaves that camera null, so sprite effects for that camera
    /// type are not aimed at any camera.
    /// </summary>
    void Start()
    {
        GameObject cameraobj = GameObject.FindGameObjectWithTag(m_3DCameraTagName);
        if (cameraobj)
        {
            m_3DCamera = cameraobj.camera;
        }
        cameraobj = GameObject.FindGameObjectWithTag(m_2DCameraTagName);
        if (cameraobj)
        {
            m_2DCamera = cameraobj.camera;
        }
    }
	
    /// <summary>
    /// Returns null for an index outside the prefab array, for example index 3 with three prefabs.
    /// </summary>
    protected GameObject PlaySuriken( int index )
    { 
        if( index < 0 || index >= m_SurikenEffect.Length )
            return null;


        //Instantiate object.
        GameObject effectobj = Instantiate(m_SurikenEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        return effectobj;
    }
	protected GameObject PlaySuriken( int index,Transform target)
	{
		if( index < 0 || index >= m_SurikenEffect.Length )
			return null;
		
		
		//Instantiate object.
		GameObject effectobj = Instantiate(m_SurikenEffect[index], Vector3.zero, Quaternion.identity) as GameObject;
		
		// Once parented, local position and scale are reset so the effect sits at the target's
		// origin at the target's scale; with no target it stays at the world origin.
		if( target )
		{
			effectobj.transform.parent = target;
			effectobj.transform.localPosition = Vector3.zero;
			effectobj.transform.localScale = Vector3.one;
		}
		
		return effectobj;
	}

    protected GameObject PlayHTSprite(int index)
    {
        if (index < 0 || index >= m_HTSpriteEffect.Length)
            return null;
        

        //Instantiate object.
        GameObject effectobj = Instantiate(m_HTSpriteEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        return effectobj;
    }
	protected GameObject PlayHTSprite(int index, Transform target)
	{
		if (index < 0 || index >= m_HTSpriteEffect.Length)
			return null;
		
		//Instantiate object.
		GameObject effectobj = Instantiate(m_HTSpriteEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

		if( target )
		{
			effectobj.transform.parent = target;
			effectobj.transform.localPosition = Vector3.zero;
			effectobj.transform.localScale = Vector3.one;
		}
		
		return effectobj;
	}

    /// <summary>
    /// Recolours the layer of the effect and every descendant, and returns the camera for that
    /// layer, which may be null if its tag was not found.
    /// </summary>
    protected Camera SetEffectLayerAndGetCamera( GameObject effect, CAMERA_TYPE type )
    {
        if( type == CAMERA_TYPE.CAMERA_3D )
        {
            CSFunctionScript.SetLayerRecursively(effect.transform, m_3DLayer);
            return Camera3D;
        }
        else if( type == CAMERA_TYPE.CAMERA_2D )
        {
            CSFunctionScript.SetLayerRecursively(effect.transform, m_2DLayer);
            return Camera2D;
        }
        return null;
    }

    /// <summary>
    /// The camera returned by SetEffectLayerAndGetCamera is ignored here; only the layer change
    /// matters for particle effects.
    /// </summary>
    public static GameObject PlayEffect(int index, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if( m_This )
        {
            GameObject effectobj = m_This.PlaySuriken(index);
            if (effectobj)
            {
                m_This.SetEffectLayerAndGetCamera(effectobj, type);
            }

            return effectobj;
        }
        return null;
    }
	public static GameObject PlayEffect(int index, Transform target, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
	{
		if( m_This )
		{
			GameObject effectobj = m_This.PlaySuriken(index,target);
			if (effectobj)
			{
				m_This.SetEffectLayerAndGetCamera(effectobj, type);
			}
			
			return effectobj;
		}
		return null;
	}

    /// <summary>
    /// The look-at camera is set only when both a HTSpriteSheet component and a camera exist;
    /// otherwise the sprite keeps whatever its prefab had.
    /// </summary>
    public static GameObject PlaySprite(int index, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if (m_This)
        {
            GameObject effectobj = m_This.PlayHTSprite(index ); 
            if (effectobj)
            {
                Camera cam = m_This.SetEffectLayerAndGetCamera(effectobj, type);

                HTSpriteSheet spritesheet = effectobj.GetComponent<HTSpriteSheet>();
                if (spritesheet && cam)
                {
                    spritesheet.m_LookAtCamera = cam.transform;
                    if (type == CAMERA_TYPE.CAMERA_2D)
                    {
                        // A sprite shown on the 2D layer keeps its own orientation instead of
                        // turning toward the camera.
                        spritesheet.billboarding = HTSpriteSheet.CameraFacingMode.Never;
                    }
                }

            }

            return effectobj;
        }
        return null;
    }
	public static GameObject PlaySprite(int index, Transform target, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
	{
		if (m_This)
		{
			GameObject effectobj = m_This.PlayHTSprite(index,target ); 
			if (effectobj)
			{
				Camera cam = m_This.SetEffectLayerAndGetCamera(effectobj, type);
				
				HTSpriteSheet spritesheet = effectobj.GetComponent<HTSpriteSheet>();
				if (spritesheet && cam)
				{
					spritesheet.m_LookAtCamera = cam.transform;
					if (type == CAMERA_TYPE.CAMERA_2D)
					{
						spritesheet.billboarding = HTSpriteSheet.CameraFacingMode.Never;
					}
				}
				
			}
			
			return effectobj;
		}
		return null;
	}
}
