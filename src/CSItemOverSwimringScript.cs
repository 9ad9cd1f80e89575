/*
 * Component holding private sprite and label references for a swimring card, with no methods.
 */
using UnityEngine;

public class CSItemOverSwimringScript : MonoBehaviour 
{
    private UISprite m_SwimringIcon;
    private UISprite m_RentIcon;
    private UISprite m_BuyIcon;

    private UILabel m_SwimringName;
    private UILabel m_SwimringDesc;

    private UILabel m_RentPrice;
    private UILabel m_BuyPrice;
}
