/*
 * Each frame, copies one of two saved coin totals, chosen by m_CoinType, into this object's
 * UILabel.
 */
using UnityEngine;

public class CSGoldInfoScript : MonoBehaviour 
{
    public enum COIN_TYPE
    {
        GAMEGOLD,
        CHILDHOODGOLD,
    }
    
    public COIN_TYPE m_CoinType;
    protected UILabel m_GoldInfo;
	// Use this for initialization
	void Start () 
    {
        m_GoldInfo = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Refreshing every frame keeps the label current when the static totals change.
        if( m_CoinType == COIN_TYPE.GAMEGOLD )
            m_GoldInfo.text = CSSaveDataScript.m_TotalCoins.ToString();
        else if ( m_CoinType == COIN_TYPE.CHILDHOODGOLD )
            m_GoldInfo.text = CSSaveDataScript.m_TotalChildhoodCoins.ToString();
	}
}
