/*
 * Lifecycle base for modules run by the module system: virtual hooks that subclasses override, and
 * a static event raised with the module's GameObject when it is destroyed.
 */
using UnityEngine;

public class CSModuleBaseScript : MonoBehaviour {

    public delegate void OnDestroyDelegate(GameObject go);
    /// <summary>
    /// The event is static, so every module shares one subscriber list; the module system
    /// subscribes to clear destroyed instances.
    /// </summary>
    public static event OnDestroyDelegate m_OnDestroyDelegate;

    void OnDestroy() 
    {
        if (m_OnDestroyDelegate != null)
            m_OnDestroyDelegate(this.gameObject);
	}
	
	public virtual void Initial()
    {

	}

    public virtual void Destroy()
    {

    }

    public virtual void DoFirstRun()
    {
    }

    public virtual void DoLastRun()
    {
    }
	
	public virtual void DoRun() 
    {
	    
	}

    public void Mapping()
    {

    }
}
