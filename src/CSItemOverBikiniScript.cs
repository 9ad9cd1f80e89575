/*
 * Fills the item-over card for the currently selected bikini from its database record. It sets the
 * name, four attribute icons with multipliers, the rent and buy prices and the icon sprites. Start
 * hides m_GetObject before filling anything.
 */
using UnityEngine;

public class CSItemOverBikiniScript : MonoBehaviour 
{
    public UISprite m_BikiniIcon;
    public UISprite m_RentIcon;
    public UISprite m_BuyIcon;

    public UISprite m_ArtSprite;
    public UISprite m_MoeSprite;
    public UISprite m_CreativeSprite;
    public UISprite m_SexySprite;
    public UILabel m_BikiniName;
    public UILabel m_ArtValue;
    public UILabel m_MoeValue;
    public UILabel m_CreativeValue;
    public UILabel m_SexyValue;

    public UILabel m_RentPrice;
    public UILabel m_BuyPrice;

    public GameObject m_GetObject;

	void Start() 
    {
        m_GetObject.SetActiveRecursively(false);

        SetLabel();
        SetSprite();
	}
	
	
    /// <summary>
    /// A value of 0 or less greys the icon to half brightness and half alpha and hides its label. A
    /// value of 3 shows it full white with "x3".
    /// </summary>
    private void SetAttribute(UISprite atticon, UILabel attplus, int val)
    {
        if (val <= 0)
        {
            atticon.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            attplus.gameObject.SetActiveRecursively(false);
        }
        else
        {
            atticon.color = Color.white;
            attplus.gameObject.SetActiveRecursively(true);
            attplus.text = "x" + val.ToString();
        }
    }

    private void SetLabel()
    {
        // SetLabel and SetSprite each look the record up from CSSelectScript.m_SelectBikini, so
        // both show whatever is selected when Start runs.
        CSDataBaseScript.CSBikiniData bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
        m_BikiniName.text = bikini.m_BikiniNameCHT;
        SetAttribute(m_ArtSprite, m_ArtValue, bikini.m_BikiniArtValue);
        SetAttribute(m_MoeSprite, m_MoeValue, bikini.m_BikiniMoeValue);
        SetAttribute(m_CreativeSprite, m_CreativeValue, bikini.m_BikiniCreativeValue);
        SetAttribute(m_SexySprite, m_SexyValue, bikini.m_BikiniSexyValue);

        m_RentPrice.text = bikini.m_RentPrice.ToString();
        m_BuyPrice.text = bikini.m_BuyPrice.ToString();

    }

    private void SetSprite()
    {
        CSDataBaseScript.CSBikiniData bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
        m_BikiniIcon.spriteName = bikini.m_BikiniIconName;

        // Only the coin rent-or-buy type swaps the buy icon to "UICOIN". BOTH_TYPE and any other
        // type keep the sprite set in the scene.
        if (bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BOTH_TYPE)
        { 
            //nothing
        }
        else if (bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE)
        {
            m_BuyIcon.spriteName = "UICOIN";
        }
    }
}
