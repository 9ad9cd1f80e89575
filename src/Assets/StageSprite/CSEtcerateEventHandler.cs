using UnityEngine;

/// <summary>
/// Etcetera plug-in calls: web page and mail
/// </summary>
public class CSEtcerateEventHandler : MonoBehaviour
{
	protected static CSEtcerateEventHandler m_Instance;

	//mail composer subject
	public string m_MailSubject = string.Empty;

	public static CSEtcerateEventHandler Instance
	{
		get
		{
			return m_Instance;
		}
	}

	void Awake()
	{
		m_Instance = this;
	}

	public void showWebPage(string url)
	{
		EtceteraAndroid.showWebView(url);
	}

	public void showMailComposer()
	{
		EtceteraAndroid.showEmailComposer(string.Empty, m_MailSubject, string.Empty, false);
	}
}
