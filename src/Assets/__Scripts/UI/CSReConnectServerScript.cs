/*
 * Drives a connect-to-server popup that scales in, then waits for the user to retry or cancel. A
 * state machine in Update handles each phase: DOING animates dots while the socket client
 * connects, SUCCEEDED waits two seconds and then fades out, and FAILED waits two seconds and then
 * shows the retry prompt again. The socket client's OnConnected and OnError events move the state
 * forward; OnConnected also sends a login message. Fading out reports the result through
 * m_onFinished and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class CSReConnectServerScript : MonoBehaviour
{
	public GameObject m_showConnecting;
	public GameObject m_requestConnect;
	
	public UILabel m_message;
	public UILabel m_retry;
	public UILabel m_cancel;
	
	public UILabel m_connecting;
	public UILabel m_dot;
	
	private enum CONNECT_STATE
	{
		NONE = 0,
		DOING,
		SUCCEEDED,
		FAILED
	};
	/// <summary>
	/// Set to DOING by ConnectServer, SUCCEEDED by OnConnected and FAILED by OnError, and back to
	/// NONE after the failure delay or in FadeOut.
	/// </summary>
	private CONNECT_STATE m_connectState;

	/// <summary>
	/// Value handed to m_onFinished; it becomes true only in OnConnected, and ConnectServer and
	/// OnError reset it to false.
	/// </summary>
	private bool m_connected = false;
	public event System.Action<bool> m_onFinished;
	
	//애니메이션 몇가지
	private int m_dotCount = 0;
	/// <summary>
	/// Seconds since the last connect result; OnError and OnConnected reset it so the two-second
	/// wait restarts.
	/// </summary>
	private float m_delayTime = 0f;
	
	private void Start()
	{
		m_message.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.CONNECT_TEXT );
		m_retry.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.RETRY_CONNECT );
		m_cancel.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.CANCEL_CONNECT );
		
		m_showConnecting.SetActiveRecursively( false );
		m_requestConnect.SetActiveRecursively( true );
		
		m_connectState = CONNECT_STATE.NONE;
		
		// Starts at zero scale and grows to full size over 0.2 s.
		transform.localScale = Vector3.zero;
		CSFunctionScript.LocalScaleTo( transform, Vector3.one, 0.2f, Holoville.HOTween.EaseType.Linear, FadeInFinish, 0f, true );
	}
	
	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means the handlers run only while the
		// popup is active, and they are removed before Destroy.
		CSSocketClient.Instance.OnError += OnError;
		CSSocketClient.Instance.OnConnected += OnConnected;
	}
	
	private void OnDisable()
	{
		CSSocketClient.Instance.OnError -= OnError;
		CSSocketClient.Instance.OnConnected -= OnConnected;
	}
	
	private void Update()
	{
		switch( m_connectState )
		{
		case CONNECT_STATE.NONE:
			break;
			
		case CONNECT_STATE.DOING:
			//애니메이션 부분
			if( Time.frameCount % 20 == 0 )
			{
				string dotString = ".";
				for( int index = 0; index < m_dotCount; ++index )
					dotString += ".";
				
				m_dot.text = dotString;
				// m_dotCount cycles 0 to 4 on top of the initial dot, so the label shows one to
				// five dots.
				m_dotCount = ( m_dotCount + 1 ) % 5;
			}
			break;
			
		case CONNECT_STATE.SUCCEEDED:
			m_delayTime += Time.deltaTime;
			if( m_delayTime >= 2.0f )
			{
				FadeOut();
			}
			break;
			
		case CONNECT_STATE.FAILED:
			m_delayTime += Time.deltaTime;
			if( m_delayTime >= 2.0f )
			{
				// After a failure, the connecting view is swapped back to the retry/cancel prompt.
				m_showConnecting.SetActiveRecursively( false );
				m_requestConnect.SetActiveRecursively( true );
				m_connectState = CONNECT_STATE.NONE;
			}
			break;
		}
	}
	
	private void FadeOut()
	{
		// NONE is set first so Update stops calling FadeOut on later frames while the scale-down
		// tween runs.
		m_connectState = CONNECT_STATE.NONE;
		CSFunctionScript.LocalScaleTo( transform, Vector3.zero, 0.3f, Holoville.HOTween.EaseType.EaseInBack, FadeOutFinish, 0f, true );
	}
	
	private void FadeInFinish()
	{
		
	}
	
	private void FadeOutFinish()
	{
		if( m_onFinished != null )
		{
			// A cancel before any success passes false.
			m_onFinished( m_connected );
		}
		
		Destroy( gameObject );
	}
	
	private void OnError( CSSocketClient.CSSocketErrorCode code, string message )
	{
		Debug.Log( "Connect Server Error:" + message );
		audio.Stop();
		
		m_connecting.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.CONNECT_FAIL );
		m_dot.text = string.Empty;
		m_delayTime = 0f;
		m_connectState = CONNECT_STATE.FAILED;
		m_connected = false;
	}
	
	private void OnConnected()
	{
		Hashtable data = new Hashtable();
		// The login payload is a JSON object whose "uid" is this device's unique identifier.
		data.Add( "uid", SystemInfo.deviceUniqueIdentifier );
		
		CSSocketClient.Instance.SendData( "login", MiniJSON.jsonEncode( data ) );
		
		audio.Stop();
		
		m_connecting.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.CONNECT_SUCCESS );
		m_dot.text = string.Empty;
		m_delayTime = 0f;
		m_connectState = CONNECT_STATE.SUCCEEDED;
		m_connected = true;
	}
	
	/// <summary>
	/// Called by the retry button; the outcome arrives through OnConnected or OnError.
	/// </summary>
	public void ConnectServer()
	{
		m_connected = false;
		m_connectState = CONNECT_STATE.DOING;
		
		m_requestConnect.SetActiveRecursively( false );
		m_showConnecting.SetActiveRecursively( true );
		m_connecting.text = CSStringTableManagerScript.GetString( CSStringTableManagerScript.STRING_ID.CONNECTING );
		m_dot.text = ".";
		
		audio.Play();
		
		//Connect Server
		CSSocketClient.Instance.ConnectTo();
	}
	
	public void CancelConnectServer()
	{
		FadeOut();
	}
}
