/*
 * Cycles through a list of image URLs, downloading each into one shared 128x128 texture shown on a
 * UITexture, which then slides in from x=800 to x=400 over 2 seconds. Once an image has been up
 * for 10 seconds, Update advances the index with wrap-around and slides the panel back out. The
 * slide-out tween's completion restarts the download for the new URL. A failed download waits 10
 * seconds, moves on to the next URL and tries again. m_Loaded gates Update so only one cycle runs
 * at a time.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CSBrowserImage : MonoBehaviour
{
	public string [] m_BrowerImageURLArray;
	
	protected int m_Index;
	protected Texture2D m_Texture;
	protected bool m_Loaded;
	protected UITexture m_TempTexture;
	protected float m_Timer;
	void Start ()
	{
		m_TempTexture = this.GetComponent <UITexture>();
		
		m_Index = 0;
		m_Texture = new Texture2D (128,128);
		StartCoroutine(LoadImageCo());
		m_Timer = Time.time;
		transform.localPosition = new Vector3(800, -300, 0);
		
		
	}
	void Update ()
	{
		if(m_Loaded && Time.time - m_Timer >=10)
		{
			m_Index++;
			if(m_Index >= m_BrowerImageURLArray.Length)
			{
				m_Index = 0;
			}
			UnVisible();
			
		}
	}
	IEnumerator LoadImageCo() {
		WWW www = new WWW(m_BrowerImageURLArray [m_Index]);
		yield return www;
		if(www.error != null)
		{
			Debug.LogError("WWW result [ERROR]: " + www.error);		
			yield return new WaitForSeconds(10);
			// Wraps with modulo: index 2 of 3 URLs becomes 0.
			m_Index = (m_Index + 1) % m_BrowerImageURLArray.Length;
			UnVisibleFinish();
		}
		else
		{
			Debug.Log ("WWW result [DONE]");
			www.LoadImageIntoTexture (m_Texture);
			m_Texture.Apply();
			m_Loaded = true;  
			
			NGUITools.SetActive(m_TempTexture.gameObject, false);
			m_TempTexture.material.SetTexture("_MainTex", m_Texture);
			m_TempTexture.MarkAsChanged();
			NGUITools.SetActive(m_TempTexture.gameObject, true);
			
			Visible();
		}
	}
	void Visible()
	{
		transform.localPosition = new Vector3(800, -300, 0);
		
		HOTween.Kill (transform);
		
		TweenParms tp = new TweenParms ();
		tp.AutoKill(true);
		tp.Prop("localPosition", new Vector3(400, -300, 0));
		tp.Ease(EaseType.EaseOutSine);
		HOTween.To(transform, 2, tp);
	}
	void UnVisible()
	{
		// Cleared before the tween so Update stops firing during the 2-second slide-out.
		m_Loaded = false;
		transform.localPosition = new Vector3(400, -300, 0);
		
		HOTween.Kill (transform);
		
		TweenParms tp = new TweenParms ();
		tp.AutoKill(true);
		tp.Prop("localPosition", new Vector3(800, -300, 0));
		tp.Ease(EaseType.EaseOutSine);
		tp.OnComplete(UnVisibleFinish);
		HOTween.To(transform, 2, tp);
	}
	void UnVisibleFinish()
	{
		m_Loaded = false;
		StartCoroutine(LoadImageCo());
		m_Timer = Time.time;
	}
}
