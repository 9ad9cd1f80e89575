/*
 * Splash logo screen. Start adapts the logos to the system language and caches localized strings
 * for a quit prompt. While the object is enabled, the Escape key (the Android back button) shows a
 * native alert, and choosing the OK button quits the app. FadeIn and FadeOut animate the logos,
 * bars and wave lines in and out. The object destroys itself once the logo fade-out finishes.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSGameLogoBGControlScript : MonoBehaviour 
{
	public UISprite m_GameLogo;
	public UISprite m_JalvirenLogo;
	
	public UISprite m_TopBar;
	public UISprite m_BottomBar;
	public UISprite m_Circle;
	
	/// <summary>
	/// The wave sprites are filled from 0 to 1 on fade-in and emptied on fade-out. FadeIn and
	/// FadeOut loop over every element, so none may be null.
	/// </summary>
	public UIFilledSprite[] m_FillWaveLine = new UIFilledSprite[4];
	
	/// <summary>
	/// Localized strings fetched in Start; m_Okay is also the text compared against the pressed
	/// alert button.
	/// </summary>
	private string m_Title;
	private string m_Okay;
	private string m_Cancel;

	private void Start()
	{
		// The second logo is shown only when the system language is Chinese.
		if(Application.systemLanguage != SystemLanguage.Chinese)
		{
			m_JalvirenLogo.gameObject.SetActiveRecursively(false);	
		}
		
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			m_GameLogo.spriteName = "UIGAMELOGO_JP";
		}

		m_Title = CSStringTableManagerScript.GetString(StringTable.Preload_Header);
		m_Okay = CSStringTableManagerScript.GetString(StringTable.Preload_Ok);
		m_Cancel = CSStringTableManagerScript.GetString(StringTable.Preload_Cancel);
	}
	
	/// <summary>
	/// Subscribing in OnEnable and removing in OnDisable pairs the handler with the object's active
	/// life, so alerts never reach a disabled or destroyed screen.
	/// </summary>
	private void OnEnable()
    {
        // Listen to all impending broadcasts
        EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
    }

    private void OnDisable()
    {
        // Remove all event handlers
        EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
    }
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{                                                                              
			EtceteraAndroid.showAlert(m_Title, string.Empty, m_Okay, m_Cancel);		
		}
	}
	
	private void OnAlertButtonClicked(string buttonText)
	{
		// The alert reports the pressed button's text, so matching the cached OK string is how
		// quit is detected. Cancel or any other text does nothing.
		if(buttonText == m_Okay)
		{			
			Application.Quit();
		}
	}
	
	private void FadeIn()
	{		
		// Alpha is zeroed before each tween to white, so every element fades up from invisible.
		// Logos take 3 s and bars take 1.5 s. The circle is not faded in here.
		m_GameLogo.color = new Color(m_GameLogo.color.r, m_GameLogo.color.g, m_GameLogo.color.b, 0.0f);
		CSFunctionScript.ColorTo(m_GameLogo, Color.white, 3.0f, EaseType.EaseOutSine);
		m_JalvirenLogo.color = new Color(m_JalvirenLogo.color.r, m_JalvirenLogo.color.g, m_JalvirenLogo.color.b, 0.0f);
		CSFunctionScript.ColorTo(m_JalvirenLogo, Color.white, 3.0f, EaseType.EaseOutSine);
		m_TopBar.color = new Color(m_TopBar.color.r, m_TopBar.color.g, m_TopBar.color.b, 0.0f);
		CSFunctionScript.ColorTo(m_TopBar, Color.white, 1.5f, EaseType.EaseOutSine);
		m_BottomBar.color = new Color(m_BottomBar.color.r, m_BottomBar.color.g, m_BottomBar.color.b, 0.0f);
		CSFunctionScript.ColorTo(m_BottomBar, Color.white, 1.5f, EaseType.EaseOutSine);
		
		foreach(UIFilledSprite tmpWave in m_FillWaveLine)
		{
			tmpWave.fillAmount = 0.0f;
			CSFunctionScript.BlendingToOne(tmpWave, "fillAmount", 3.0f, EaseType.EaseOutSine);
		}
	}
	
	private void FadeOut()
	{
		// Each element's running tween is killed first, so an unfinished fade-in cannot fight the
		// fade-out. Each element then fades to alpha 0 over 1 s.
		HOTween.Kill(m_GameLogo);
		CSFunctionScript.ColorTo(m_GameLogo, new Color(m_GameLogo.color.r, m_GameLogo.color.g, m_GameLogo.color.b, 0.0f), 1.0f, EaseType.EaseOutSine, FadeOutFinish);
		HOTween.Kill(m_JalvirenLogo);
		// Both logo tweens pass FadeOutFinish, so the destroy is requested when they complete.
		CSFunctionScript.ColorTo(m_JalvirenLogo, new Color(m_JalvirenLogo.color.r, m_JalvirenLogo.color.g, m_JalvirenLogo.color.b, 0.0f), 1.0f, EaseType.EaseOutSine, FadeOutFinish);
		HOTween.Kill(m_TopBar);
		CSFunctionScript.ColorTo(m_TopBar, new Color(m_TopBar.color.r, m_TopBar.color.g, m_TopBar.color.b, 0.0f), 1.0f, EaseType.EaseOutSine);
		HOTween.Kill(m_BottomBar);
		CSFunctionScript.ColorTo(m_BottomBar, new Color(m_BottomBar.color.r, m_BottomBar.color.g, m_BottomBar.color.b, 0.0f), 1.0f, EaseType.EaseOutSine);
		HOTween.Kill(m_Circle);
		CSFunctionScript.ColorTo(m_Circle, new Color(m_Circle.color.r, m_Circle.color.g, m_Circle.color.b, 0.0f), 1.0f, EaseType.EaseOutSine);

		foreach(UIFilledSprite tmpWave in m_FillWaveLine)
		{
			HOTween.Kill(tmpWave);
			CSFunctionScript.BlendingToZero(tmpWave, "fillAmount", 1.0f, EaseType.EaseOutSine);
		}
	}
	
	private void FadeOutFinish()
	{
		Destroy(gameObject);
	}
}
