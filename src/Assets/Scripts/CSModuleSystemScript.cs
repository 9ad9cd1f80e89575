/*
 * Owns a fixed set of module instances and runs one of them at a time. Awake instantiates every
 * prefab, initialises it, parents it here and deactivates it. Start opens the first module, and
 * Update calls DoRun on the current module each frame. A change requested through ReadyChange is
 * applied at the end of that frame's Update. Destroyed modules are cleared through the base
 * class's static event.
 */
using UnityEngine;

public class CSModuleSystemScript : MonoBehaviour {

    public GameObject[] m_ModuleArray;
    public int m_FirstModuleIndex;
	public bool m_NotDestroy = true;

    protected int m_NextModule = -1;
    protected int m_ModuleCount;
    protected int m_CurrentModuleIndex;
    protected GameObject[] m_ModuleInstanceArray;
    protected GameObject m_CurrentModule;

    /// <summary>
    /// Called through the base class's static event; clearing the slot makes ChangeModule refuse
    /// that index later.
    /// </summary>
    private void RemoveModule(GameObject go)
    {
        for (int i = 0; i < m_ModuleCount; i++)
        {
            GameObject instance = m_ModuleInstanceArray[i];
            if (instance == go)
            {
                Destroy(m_ModuleInstanceArray[i]);
                m_ModuleInstanceArray[i] = null;
                return;
            }
        }
    }
    /// <summary>
    /// Gives each surviving instance its Destroy hook, then unsubscribes so the static event holds
    /// no reference to this system.
    /// </summary>
    private void OnDestroy()
    {
        //Remove module instanances.
        for (int i = 0; i < m_ModuleCount; i++)
        {
            if (m_ModuleInstanceArray[i] == null)
                continue;

            CSModuleBaseScript module = m_ModuleInstanceArray[i].GetComponent<CSModuleBaseScript>();
            module.Destroy();
        }

        CSModuleBaseScript.m_OnDestroyDelegate -= RemoveModule;
    }

    /// <summary>
    /// Registration and event subscription happen before the instances are created, so other
    /// scripts can reach this system from their own Awake or Start.
    /// </summary>
    void Awake()
    {
        CSModuleSystemInterface.Instance.ModuleSystem = this;

        CSModuleBaseScript.m_OnDestroyDelegate += RemoveModule;
        //Instantiate object.
        m_ModuleCount = m_ModuleArray.Length;
        m_ModuleInstanceArray = new GameObject[m_ModuleCount];
        for (int i = 0; i < m_ModuleCount; i++)
        {
            m_ModuleInstanceArray[i] = Instantiate(m_ModuleArray[i], Vector3.zero, Quaternion.identity) as GameObject;
            // Every prefab must carry a CSModuleBaseScript, since Initial is called on it without
            // a null check.
            CSModuleBaseScript module = m_ModuleInstanceArray[i].GetComponent<CSModuleBaseScript>();
            module.Initial();

            if (m_NotDestroy)
            {
                DontDestroyOnLoad(m_ModuleInstanceArray[i]);
            }

            m_ModuleInstanceArray[i].transform.parent = this.transform;
            m_ModuleInstanceArray[i].SetActiveRecursively(false);
        }

		if( m_NotDestroy )
		{
        	DontDestroyOnLoad(this.gameObject);
		}
    }

    // Use this for initialization
    void Start() 
    {
        if (m_ModuleCount == 0)
            return;

        ChangeModule(m_FirstModuleIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs until a module has been opened, for example when the array is empty or the
        // first index was out of range.
        if (m_CurrentModule == null)
            return;

        CSModuleBaseScript curmodule = m_CurrentModule.GetComponent<CSModuleBaseScript>();
        curmodule.DoRun();
       
        //Check change module.
        if (m_NextModule != -1)
        {
            ChangeModule(m_NextModule);
            m_NextModule = -1;
        }
    }

    public void ChangeModule(int index)
    {


        // Out-of-range or destroyed indices are ignored and the current module keeps running.
        if (index < 0 || index >= m_ModuleCount)
            return;

        if (m_ModuleInstanceArray[index] == null)
            return;


        CSModuleBaseScript module = null;

        //Close current module.
        if (m_CurrentModule != null)
        {
            module = m_CurrentModule.GetComponent<CSModuleBaseScript>();
            module.DoLastRun();
            m_CurrentModule.SetActiveRecursively(false);
            
        }

        //Open new module.
        m_CurrentModuleIndex = index;
        m_CurrentModule = m_ModuleInstanceArray[index];
        module = m_CurrentModule.GetComponent<CSModuleBaseScript>();
        module.DoFirstRun();
        m_CurrentModule.SetActiveRecursively(true);
    }

    /// <summary>
    /// Only the latest request in a frame is kept; -1 means no change is pending.
    /// </summary>
    public void ReadyChange(int nextindex)
    {
        m_NextModule = nextindex;
    }

    public GameObject CurrentModule()
    {
        return m_CurrentModule;
    }
    public int CurrentMoudleIndex()
    {
        return m_CurrentModuleIndex;
    }

}
