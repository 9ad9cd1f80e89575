/*
 * Keeps object pools of coin and star sprites. m_CoinPool1 holds idle coins and m_CoinPool2 holds
 * coins in flight. PlayCoinToPool activates the first idle coin, starts its CSEffectCoinScript
 * flight and moves it to the in-flight list. On arrival the coin script calls RestoreCoin, which
 * moves it back, deactivates it and plays the score sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CSEffectPanelContorlScript : MonoBehaviour 
{
	public UISprite m_Coin;
	public UISprite m_Star;
	public UISprite m_Heart;
	
	public int m_CoinBackupCount = 30;
	public int m_StarBackupCount = 10;
	
	protected List<UISprite> m_CoinPool1 = new List<UISprite>();
	protected List<UISprite> m_CoinPool2 = new List<UISprite>();
	
	protected List<UISprite> m_StarPool1 = new List<UISprite>();
	protected List<UISprite> m_StarPool2 = new List<UISprite>();
	
	private void Start()
	{
		m_CoinPool1.Clear();
		m_CoinPool2.Clear();
		
		// The template itself is pooled, so the default of 30 clones gives 31 coins.
		m_CoinPool1.Add( m_Coin );
		for( int index = 0; index < m_CoinBackupCount; ++index )
		{
			GameObject obj = Instantiate( m_Coin.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			if( obj )
			{
				obj.transform.parent = m_Coin.transform.parent;
				obj.transform.localPosition = m_Coin.transform.localPosition;
				obj.transform.localScale = m_Coin.transform.localScale;
				UISprite coin = obj.GetComponent<UISprite>();
				m_CoinPool1.Add( coin );
			}
		}
		
		foreach( UISprite coin in m_CoinPool1 )
		{
			// Every pooled coin, template included, starts inactive.
			coin.gameObject.SetActiveRecursively( false );
		}
		
		
		m_StarPool1.Clear();
		m_StarPool2.Clear();
		
		// Stars are pooled the same way with m_StarBackupCount clones plus the template.
		m_StarPool1.Add( m_Star );
		for( int index = 0; index < m_StarBackupCount; ++index )
		{
			GameObject obj = Instantiate( m_Star.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			if( obj )
			{
				obj.transform.parent = m_Star.transform.parent;
				obj.transform.localPosition = m_Star.transform.localPosition;
				obj.transform.localScale = m_Star.transform.localScale;
				UISprite star = obj.GetComponent<UISprite>();
				m_StarPool1.Add( star );
			}
		}
		
		foreach( UISprite star in m_StarPool1 )
		{
			star.gameObject.SetActiveRecursively( false );
		}
	}
	
    public void PlayCoinToPool( Vector3 start, Vector3 end )
    {
        // With every coin in flight, or before Start has run, the request is dropped.
        if (m_CoinPool1.Count == 0)
            return;

        UISprite coin = m_CoinPool1[0];
        coin.gameObject.SetActiveRecursively(true);

        // The component is used without a null check, so each pooled coin must carry a
        // CSEffectCoinScript.
        CSEffectCoinScript script = coin.GetComponent<CSEffectCoinScript>();
        script.PlayCoinToPool(start, end);

        m_CoinPool2.Add(coin);
        m_CoinPool1.Remove(coin);
    }
	
	public void RestoreCoin( UISprite coin )
	{
		m_CoinPool1.Add( coin );
		m_CoinPool2.Remove( coin );
		
		// Deactivating stops the coin's Update, so it stops moving and calling back until it is
		// reused.
		coin.gameObject.SetActiveRecursively( false );
		
        CSAudioManager.PlaySound(CSAudioInformationTable.COIN_SCORE);
	}
}
