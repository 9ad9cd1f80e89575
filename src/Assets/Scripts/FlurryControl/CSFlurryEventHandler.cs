/*
 * Sends analytics events for tutorials, stages, purchases, item use, photos and menu clicks to
 * Flurry through the FlurryAndroid plugin. Each public wrapper builds an event name and, where
 * needed, a string-to-string parameter dictionary, then passes both to TriggerEvent, which picks
 * the plugin overload by whether parameters exist. Awake keeps the first instance in a static
 * field and runs Init, which starts the session and stores 0 for each first-time flag that is not
 * yet in PlayerPrefs. Several wrappers read and set these persistent flags so that their one-time
 * events are logged only while the flag is still 0. OnEnable and OnDisable attach and detach the
 * exit and render-failure handlers, and the exit handler ends the session.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSFlurryEventHandler : MonoBehaviour {

	public string m_ios_key = "YOUR_FLURRY_IOS_KEY";
	/// <summary>
	/// Passed to onStartSession in Init to open the analytics session.
	/// </summary>
	public string m_android_key = "YOUR_FLURRY_ANDROID_KEY";
	
	#region Singleton
	/// <summary>
	/// Set by Awake for the first instance only, so Instance returns null until some instance has
	/// woken.
	/// </summary>
	private static CSFlurryEventHandler s_inst = null;
	public static CSFlurryEventHandler Instance
	{
		get { 
			return s_inst; 
		}
		set{
			s_inst = value;
		}
	}
	#endregion 
	
	/// <summary>
	/// Logs only while FirstTutorialRun is 0. The flag is set before logging, so repeat calls in
	/// this or later runs log nothing. GetInt returns 0 for a missing key, so this works even
	/// before Init has run.
	/// </summary>
	public void Tutorial01_Start()
	{
		if(PlayerPrefs.GetInt("FirstTutorialRun") == 0)
		{
			PlayerPrefs.SetInt("FirstTutorialRun",1);
			TriggerEvent("Tutorial_01_Start",null,false);
		}
	}
	
	public void Tutorial01_End()
	{
		if(PlayerPrefs.GetInt("FirstTutorialEnd") == 0)
		{
			PlayerPrefs.SetInt("FirstTutorialEnd",1);
			TriggerEvent("Tutorial_01_End",null,false);
		}
	}
	
	/// <summary>
	/// Also requires FirstTutorialRun to be 1, so nothing is logged before Tutorial01_Start has
	/// fired. In that case SecondTutorialRun stays 0, and a later call made after tutorial 1 can
	/// still log.
	/// </summary>
	public void Tutorial02_Start()
	{
		if(PlayerPrefs.GetInt("FirstTutorialRun") == 1 && PlayerPrefs.GetInt("SecondTutorialRun") == 0)
		{
			PlayerPrefs.SetInt("SecondTutorialRun",1);
			TriggerEvent("Tutorial_02_Start",null,false);
		}
	}
	
	/// <summary>
	/// Checks only its own end flag, not whether Tutorial02_Start has fired.
	/// </summary>
	public void Tutorial02_End()
	{
		if(PlayerPrefs.GetInt("SecondTutorialEnd") == 0)
		{
			PlayerPrefs.SetInt("SecondTutorialEnd",1);
			TriggerEvent("Tutorial_02_End",null,false);
		}
	}

	public void FirstGame_Start()
	{
		if(PlayerPrefs.GetInt("FirstRunGame")== 0)
		{
			PlayerPrefs.SetInt("FirstRunGame",1);
			TriggerEvent("FirstGame_Start",null,false);
		}
	}
	
	/// <summary>
	/// Not one-time, so every call logs. For example, SwimSuit_Rent(3) logs "SwimSuit_Rent" with
	/// SwimSuit_No="3".
	/// </summary>
	public void SwimSuit_Rent(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimSuit_No",number.ToString());
		TriggerEvent("SwimSuit_Rent",param,false);
	}
	
	public void SwimSuit_Buy(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimSuit_No",number.ToString());
		TriggerEvent("SwimSuit_Buy",param,false);
	}
	
	public void SwimRing_Rent(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimRing_No",number.ToString());
		TriggerEvent("SwimRing_Rent",param,false);
	}
	
	public void SwimRing_Buy(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimRing_No",number.ToString());
		TriggerEvent("SwimRing_Buy",param,false);
	}
	
	public void Chara_Buy(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Chara_No",number.ToString());
		TriggerEvent("Chara_Buy",param,false);
	}
	
	/// <summary>
	/// Sends both counts as strings. For example, Wing_Buy(2, 5) logs Buy_No="2" and Remain_No="5".
	/// </summary>
	public void Wing_Buy(int buy_count,int remain)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Buy_No",buy_count.ToString());
		param.Add("Remain_No",remain.ToString());
		TriggerEvent("Wing_Buy",param,false);
	}
	
	public void Magnet_Buy(int buy_count ,int remain)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Buy_No",buy_count.ToString());
		param.Add("Remain_No",remain.ToString());
		TriggerEvent("Magnet_Buy",param,false);
	}
	
	public void Bubble_Buy(int buy_count ,int remain)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Buy_No",buy_count.ToString());
		param.Add("Remain_No",remain.ToString());
		TriggerEvent("Bubble_Buy",param,false);
	}
	
	public void MissionNewbie_Finished(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Mission_No",number.ToString());
		TriggerEvent("MissionNewbie_Finished",param,false);
	}
	
	public void MissionChallenge_Finished(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Mission_No",number.ToString());
		TriggerEvent("MissionChallenge_Finished",param,false);
	}
	
	public void MissionDaily_Finished(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Mission_No",number.ToString());
		TriggerEvent("MissionDaily_Finished",param,false);
	}
	
	/// <summary>
	/// The stage number is built into the event name rather than sent as a parameter.
	/// Stage_Unlock(5) logs "Stage_5_Unlock", so each stage has its own event.
	/// </summary>
	public void Stage_Unlock(int number)
	{
		TriggerEvent("Stage_"+number+"_Unlock",null,false);
	}
	
	public void Stage_Start(int number)
	{
		TriggerEvent("Stage_"+number+"_Start",null,false);
	}
	
	/// <summary>
	/// For example, Stage_End(2, "Clear", 15, 120, 9800) logs "Stage_2_End" with EndType="Clear",
	/// MaxCombo="15", Coin_Got="120" and Score="9800".
	/// </summary>
	public void Stage_End(int number, string type, int maxCombo, int gotCoin, int score)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("EndType",type);
		param.Add("MaxCombo",maxCombo.ToString());
		param.Add("Coin_Got",gotCoin.ToString());
		param.Add("Score",score.ToString());
		TriggerEvent("Stage_"+number+"_End",param,false);
	}
	
	public void Wing_Used()
	{
		TriggerEvent("Wing_Used",null,false);
	}
	
	public void Magnet_Used()
	{
		TriggerEvent("Magnet_Used",null,false);
	}
	
	public void Bubble_Used()
	{
		TriggerEvent("Bubble_Used",null,false);
	}
	
	/// <summary>
	/// bool.ToString yields "True" or "False", so Judge_Match arrives as one of those strings.
	/// </summary>
	public void SwimSuit_Used(int number, bool judge_match)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimSuit_No",number.ToString());
		param.Add("Judge_Match",judge_match.ToString());
		TriggerEvent("SwimSuit_Used",param,false);
	}
	
	public void SwimRing_Used(int number)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("SwimRing_No",number.ToString());
		TriggerEvent("SwimRing_Used",param,false);
	}
	
	/// <summary>
	/// photoRank.ToString() is called on the string itself, so a null rank throws here before
	/// anything is logged. Photo_Pick adds the rank directly instead.
	/// </summary>
	public void Photo_Shutter(string photoRank, int actionNo, int actionSeq, bool judgeMatch)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Photo_Rank",photoRank.ToString());
		param.Add("Action_No",actionNo.ToString());
		param.Add("Action_Seq",actionSeq.ToString());
		param.Add("Judge_Match",judgeMatch.ToString());
		TriggerEvent("Photo_Shutter",param,false);
	}
	
	public void Photo_Pick(string photoRank, int actionNo, bool judgeMatch)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Photo_Rank",photoRank);
		param.Add("Action_No",actionNo.ToString());
		param.Add("Judge_Match",judgeMatch.ToString());
		TriggerEvent("Photo_Pick",param,false);
	}
	
	public void Photo_Saved(int actionNo)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Action_No",actionNo.ToString());
		TriggerEvent("Photo_Saved",param,false);
	}
	
	public void Photo_Shared(int actionNo)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Action_No",actionNo.ToString());
		TriggerEvent("Photo_Shared",param,false);
	}
	
	/// <summary>
	/// The prize text is sent unchanged as Redeem_Prize.
	/// </summary>
	public void CollectBook_Redeem(string redeem_prize)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Redeem_Prize",redeem_prize);
		TriggerEvent("CollectBook_Redeem",param,false);
	}
	
	/// <summary>
	/// The first call while Castle_FirstBuy is 0 sets the flag and logs "Castle_FirstBuy". Every
	/// later call logs "Castle_RegularBuy". Both branches send the same three parameters.
	/// </summary>
	public void Castle_Buy(int stage_Unlocked,int castle_Owned,string castle_Bought)
	{
		if(PlayerPrefs.GetInt("Castle_FirstBuy") == 0)
		{
			PlayerPrefs.SetInt("Castle_FirstBuy",1);
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("Stage_Unlocked",stage_Unlocked.ToString());
			param.Add("Castle_Owned",castle_Owned.ToString());
			param.Add("Castle_Bought",castle_Bought.ToString());
			TriggerEvent("Castle_FirstBuy",param,false);
		}
		else
		{
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("Stage_Unlocked",stage_Unlocked.ToString());
			param.Add("Castle_Owned",castle_Owned.ToString());
			param.Add("Castle_Bought",castle_Bought.ToString());
			TriggerEvent("Castle_RegularBuy",param,false);
		}
	}
	
	/// <summary>
	/// Same shape as Castle_Buy, but uses its own Coin_FirstBuy flag, so the first coin purchase is
	/// tracked separately from the first castle purchase.
	/// </summary>
	public void Coin_Buy(int stage_Unlocked,int castle_Owned,string castle_Bought)
	{
		if(PlayerPrefs.GetInt("Coin_FirstBuy") == 0)
		{
			PlayerPrefs.SetInt("Coin_FirstBuy",1);
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("Stage_Unlocked",stage_Unlocked.ToString());
			param.Add("Castle_Owned",castle_Owned.ToString());
			param.Add("Castle_Bought",castle_Bought.ToString());
			TriggerEvent("Coin_FirstBuy",param,false);
		}
		else
		{
			Dictionary<string,string> param = new Dictionary<string, string>();
			param.Add("Stage_Unlocked",stage_Unlocked.ToString());
			param.Add("Castle_Owned",castle_Owned.ToString());
			param.Add("Castle_Bought",castle_Bought.ToString());
			TriggerEvent("Coin_RegularBuy",param,false);
		}
	}
	
	public void FB_Linked(string linked_position)
	{
		Dictionary<string,string> param = new Dictionary<string, string>();
		param.Add("Linked_Position",linked_position);
		TriggerEvent("FB_Linked",param,false);
	}
	
	public void Credit_Clicked()
	{
		TriggerEvent("Credit_Clicked",null,false);
	}
	
	public void Announce_Clicked()
	{
		TriggerEvent("Announce_Clicked",null,false);
	}
	
	/// <summary>
	/// Every wrapper funnels through here. A null dictionary selects the overload without
	/// parameters. All wrappers in this class pass isTimeEvent as false.
	/// </summary>
	public void TriggerEvent(string eventName,Dictionary<string,string> parameter,bool isTimeEvent)
	{
		if(parameter == null)
		{
			FlurryAndroid.logEvent(eventName,isTimeEvent);
		}
		else
		{
			FlurryAndroid.logEvent(eventName,parameter,isTimeEvent);
		}
	}
	
	/// <summary>
	/// Ends a timed event by name, so it must receive the same name that TriggerEvent logged with
	/// isTimeEvent set to true.
	/// </summary>
	public void EndTriggerEvent(string eventName)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
	/// <summary>
	/// Sets the user ID to the device identifier before the session is started with the Android
	/// key.
	/// </summary>
	public void Init()
	{
		FlurryAndroid.setUserID(SystemInfo.deviceUniqueIdentifier);
		FlurryAndroid.onStartSession(m_android_key,false,false);
		
		// Stores 0 only for keys that are absent, so flags already set to 1 survive restarts and
		// one-time events are not logged again.
		if(!PlayerPrefs.HasKey("FirstTutorialRun"))
			PlayerPrefs.SetInt("FirstTutorialRun",0);
		if(!PlayerPrefs.HasKey("FirstTutorialEnd"))
			PlayerPrefs.SetInt("FirstTutorialEnd",0);
		if(!PlayerPrefs.HasKey("SecondTutorialRun"))
			PlayerPrefs.SetInt("SecondTutorialRun",0);
		if(!PlayerPrefs.HasKey("SecondTutorialEnd"))
			PlayerPrefs.SetInt("SecondTutorialEnd",0);
		if(!PlayerPrefs.HasKey("FirstRunGame"))
			PlayerPrefs.SetInt("FirstRunGame",0);
		if(!PlayerPrefs.HasKey("Castle_FirstBuy"))
			PlayerPrefs.SetInt("Castle_FirstBuy",0);
		if(!PlayerPrefs.HasKey("Coin_FirstBuy"))
			PlayerPrefs.SetInt("Coin_FirstBuy",0);
		
	}

	// Use this for initialization
	void Awake () {
		// The first instance becomes the singleton and runs Init, so the session starts once.
		// Later instances remove only this component, leaving their GameObject in place.
		if(s_inst == null)
		{
			s_inst = this;
			Init();
		}
		else
		{
			Destroy(this);
		}
	}
	
	void OnEnable()
	{
		// These subscriptions are paired with the removals in OnDisable, so a disabled or
		// destroyed handler is not left attached to the static events.
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
	}
	
	void OnDisable()
	{
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
	}
	
	void adAvailableForSpaceEvent(string adSpace)
	{
		// Logs the ad space string with the handler name as a prefix. The other ad handlers below
		// work the same way.
		Debug.Log("adAvailableForSpaceEvent: " + adSpace);
	}
	
	void adNotAvailableForSpaceEvent(string adSpace)
	{
		Debug.Log("adNotAvailableForSpaceEvent: " + adSpace);
	}
	
	void onAdClosedEvent(string adSpace)
	{
		Debug.Log("onAdClosedEvent: " + adSpace);
	}
	
	void onApplicationExitEvent(string adSpace)
	{
		Debug.Log("onApplicationExitEvent: " + adSpace);
		// Ends the session that Init opened with onStartSession.
		FlurryAndroid.onEndSession();
	}
	
	void onRenderFailedEvent(string adSpace)
	{
		Debug.Log("onRenderFailedEvent: " + adSpace);
	}
	
	void spaceDidFailToReceiveAdEvent(string adSpace)
	{
		Debug.Log("spaceDidFailToReceiveAdEvent: " + adSpace);
	}
	
	void spaceDidReceiveAdEvent(string adSpace)
	{
		Debug.Log("spaceDidReceiveAdEvent: " + adSpace);
	}
	
	void onAdClickedEvent(string adSpace)
	{
		Debug.Log("onAdClickedEvent: " + adSpace);
	}

	void onAdOpenedEvent(string adSpace)
	{
		Debug.Log("onAdOpenedEvent: " + adSpace);
	}

	void onVideoCompletedEvent(string adSpace)
	{
		Debug.Log("onVideoCompletedEvent: " + adSpace);
	}
}
