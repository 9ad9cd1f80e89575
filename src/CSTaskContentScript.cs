/*
 * Fills one mission row in the task list. InitialMission writes the title and description, and
 * chooses whether to show the claim button or a disabled placeholder button. It passes the mission
 * to the claim button's CSTaskButtonScript, picks the reward icon by reward class, and shows the
 * reward count. InitialTask fills the row from a bare number instead of a mission.
 */
using UnityEngine;

public class CSTaskContentScript : MonoBehaviour {
	
	public UISprite m_TaskLabel;
	public UISprite m_TaskFrame;
	
	public UILabel m_TaskName;
	public UILabel m_TaskDesc;
		
	public UISprite m_RewardIcon;
	public UILabel m_RewardCount;
	public UIButton m_RewardButton;
	public UISprite m_RewardButtonSprite;
	public UILabel m_RewardButtonLabel;
	
	public UIButton m_NoButton;
	
	// Use this for initialization
	void Start () 
	{
		// Removes any UIPanel the row carries, so once running the row has no panel of its own.
		UIPanel panel = GetComponent<UIPanel>();
		if(panel)
		{
			Destroy(panel);
		}
	}
	
	public void InitialTask(int taskID)
	{		
		// Even IDs get an enabled button with the lock sprite; odd IDs get a disabled button with
		// the coin sprite. For example, ID 3 gives "Task 3", "x 3" and a disabled button.
		if( taskID % 2 == 0)
		{
			m_RewardButton.isEnabled = true;
			m_RewardIcon.spriteName = "UILock";
		}
		else
		{
			m_RewardButton.isEnabled = false;
			m_RewardIcon.spriteName = "UICOIN";
		}
		m_TaskName.text = "Task " + taskID;
		m_RewardCount.text = "x " + taskID;
	}
	
	public void InitialMission(CSMissionInfo mission ,string name)
	{
		m_TaskName.text = name;
		m_TaskDesc.text = mission.m_descript;
		
		// The weekly mission at index 0 always shows the claim button, and when that mission is
		// not completed the button label is replaced by string-table entry 512. Other missions
		// show the claim button only once completed; otherwise they show a disabled placeholder.
		if(mission.m_missionClass == CSMissionScript.MISSION_CLASS.WEEKLY && mission.m_missionIndex == 0 )
		{
			m_RewardButton.gameObject.SetActiveRecursively( true );
			m_NoButton.gameObject.SetActiveRecursively( false );
			
			if( mission.m_completed == false )
			{
				m_RewardButtonLabel.text = CSStringTableManagerScript.GetString(512);
			}
		}
		else if( mission.m_completed == true )
		{
			m_RewardButton.gameObject.SetActiveRecursively( true );
			m_NoButton.gameObject.SetActiveRecursively( false );
		}
		else
		{
			m_RewardButton.gameObject.SetActiveRecursively( false );
			m_NoButton.gameObject.SetActiveRecursively( true );
			m_NoButton.isEnabled = false;	
		}
		
		CSTaskButtonScript btn = m_RewardButton.GetComponent<CSTaskButtonScript>();
		
		if( btn != null )
		{
			btn.MissionInfo = mission;
		}
		
		// Each branch sets the icon and sets its local scale to the atlas sprite's inner width and
		// height. A reward class not listed here keeps the prefab's icon.
		if(mission.m_rewardClass == MISSION_REWARD.BIKINI)
		{
			CSDataBaseScript.CSBikiniData data = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)mission.m_rewardEnum);
			m_RewardIcon.spriteName = data.m_BikiniIconName;
			m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width , m_RewardIcon.GetAtlasSprite().inner.height , 0);
		}
		else if(mission.m_rewardClass == MISSION_REWARD.COIN)
		{
			m_RewardIcon.spriteName ="UICOIN";
			m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width , m_RewardIcon.GetAtlasSprite().inner.height , 0);
		}
		else if(mission.m_rewardClass == MISSION_REWARD.CHILDHOODCOIN)
		{
			m_RewardIcon.spriteName ="UICHCoin";
			m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width , m_RewardIcon.GetAtlasSprite().inner.height , 0);
		}
		else if(mission.m_rewardClass == MISSION_REWARD.ITEM)
		{
			// The item enum is multiplied by 3 before the store lookup; for example, m_rewardEnum
			// 2 looks up ITEMSTORE_TYPE value 6.
			CSGlobalDefineScript.ITEMSTORE_TYPE eType = (CSGlobalDefineScript.ITEMSTORE_TYPE)(mission.m_rewardEnum * 3);
			
			CSDataBaseScript.CSItemStoreData data = CSDataBaseScript.GetInstance().GetItemStoreData(eType);
			
			m_RewardIcon.spriteName = data.m_ItemIconName;
			m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width , m_RewardIcon.GetAtlasSprite().inner.height , 0);
		}
		else if(mission.m_rewardClass == MISSION_REWARD.SWIMRING)
		{
			CSDataBaseScript.CSSwimringData data = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)mission.m_rewardEnum);
			m_RewardIcon.spriteName = data.m_SwimringIconName;
			m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width , m_RewardIcon.GetAtlasSprite().inner.height , 0);
		}
		
		// A count of 0 hides the label; a count of 5 shows "x5".
		if(mission.m_rewardCount == 0)
			m_RewardCount.gameObject.SetActiveRecursively(false);
		else	
		{
			m_RewardCount.gameObject.SetActiveRecursively(true);
			m_RewardCount.text = "x"+mission.m_rewardCount.ToString();
		}
	}
}
