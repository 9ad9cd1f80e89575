/*
 * Button for using one stored game item during a run. Update shows the saved count each frame,
 * leaving it blank at zero or below. A click applies the matching buff to the player, decrements
 * the count and saves it. Start finds the player by the "GamePlayer" tag.
 */
using UnityEngine;
 

/// <summary>
/// control game item usage
/// </summary>
public class CSItemStoreBuyCountScript : MonoBehaviour 
{
    public CSGlobalDefineScript.ITEM_TYPE m_ItemType;
    public UILabel m_ItemCount;

    protected CSSlidingScript  m_SlidingScript;


	// Use this for initialization
	void Start () 
    {
        GameObject obj = GameObject.FindGameObjectWithTag("GamePlayer");
        if (obj == null)
        {
            // Without a tagged player, m_SlidingScript stays null and m_ItemCount keeps its scene
            // text until Update overwrites it.
            return;
        }
        m_SlidingScript = obj.GetComponent<CSSlidingScript>();
        m_ItemCount.text = string.Empty;
	}
	
	void Update()
    {
        int cnt = CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count;
        if (cnt > 0)
        {
            m_ItemCount.text = cnt.ToString();
        }
        else
        {
            m_ItemCount.text = string.Empty;
        }
    }
	
	void OnClick()
	{
	    // Clicks are ignored while time is paused, before the player's run has started and when
	    // nothing is in stock.
	    if(Time.timeScale <= 0)
            return;
        
        if (!m_SlidingScript.IsStart  )
            return;

        if (CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count <= 0)
        {
            return;
        }

        if(m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE)
        {
            m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.BUBBLE, true);
        }

        if (m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE)
        {
            m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.MAGNET, true);
        }
        if (m_ItemType == CSGlobalDefineScript.ITEM_TYPE.ITEM_WING) 
        {
            m_SlidingScript.BuffScript.AddBuff(CSBuffScript.BUFF_TYPE.WING, true);
        }
            

        // The count is saved straight after the decrement so the use persists.
        CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType].m_Count--;
        CSSaveDataScript.SaveItem();
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_USE);
	}
	
}
