/*
 * Lazily created singleton that forwards module requests to a registered module system. Each call
 * is a no-op, or returns -1 or null, until a module system assigns itself in its Awake.
 */
using UnityEngine;

public class CSModuleSystemInterface
{
    private static CSModuleSystemInterface m_Instance;
    /// <summary>
    /// Static, so the registered system is the same whichever interface object is used.
    /// </summary>
    protected static CSModuleSystemScript m_ModuleSystem;


    /// <summary>
    /// A second construction logs an error and leaves the existing instance in place; the new
    /// object is still created but is never stored.
    /// </summary>
    public CSModuleSystemInterface()
    {
        if (m_Instance != null)
        {
            Debug.LogError("Cannot have two instances of singleton. Self destruction in 3...");
            return;
        }
        m_Instance = this;
    }

    public static CSModuleSystemInterface Instance
    {
        get
        {
            if (m_Instance == null)
            {
                new CSModuleSystemInterface();
            }

            return m_Instance;
        }
    }

    public CSModuleSystemScript ModuleSystem
    {
        get
        {
            return m_ModuleSystem;
        }
        set
        {
            m_ModuleSystem = value;
        }
        
    }

    public void ChangeModule(int index)
    {
        if (m_ModuleSystem == null)
            return;

        m_ModuleSystem.ChangeModule(index);
    }

    public void ReadyChange(int index)
    {
        if (m_ModuleSystem == null)
            return;

        m_ModuleSystem.ReadyChange(index);
    }

    public int CurrentModuleIndex()
    {
        if (m_ModuleSystem == null)
            return -1;

        return m_ModuleSystem.CurrentMoudleIndex();
    }
    
    public GameObject CurrentModule()
    {
        if (m_ModuleSystem == null)
            return null;

        return m_ModuleSystem.CurrentModule();
    }

}
