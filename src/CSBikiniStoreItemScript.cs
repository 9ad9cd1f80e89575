/*
 * Fills one store entry from the bikini database row at a given index and animates its selection
 * marker. InitialItem combines that row with the saved count per bikini type, any bargain prices,
 * and the referee of the currently selected scene level. Using these, it shows or hides buttons,
 * prices, attribute icons, the sale mark and m_GetCircle according to the row's buy type. A saved
 * count of -1 hides the buy and rent controls and shows m_GetCircle. Select runs either a looping
 * fade on the "try" sprite or a bouncing select icon, and SelectFadeOutFinish hides the icon after
 * it shrinks.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSBikiniStoreItemScript : MonoBehaviour
{
    public UISprite m_BikiniPhoto;
    public UILabel m_BikiniName;
    
    public UIButton m_SelectButton;
    public UIButton m_RentButton;
    public UIButton m_BuyButton;
    
    public UISprite m_MoeIcon;
    public UISprite m_ArtIcon;
    public UISprite m_CreativeIcon;
    public UISprite m_SexyIcon;

    public UILabel m_MoePlus;
    public UILabel m_ArtPlus;
    public UILabel m_CreativePlus;
    public UILabel m_SexyPlus;
    
    public UILabel m_RentCount;
    public UILabel m_BuyPrice;
    public UILabel m_RentPrice;
    public UISprite m_BuyCoinIcon;
    public UISprite m_BuyCoinFrame;
    
    public GameObject m_RentGroup;
    public GameObject m_SelectIcon;
    public GameObject m_GetCircle;
    public UISprite m_OnSaleBorder;
    public GameObject m_OnSaleMark;
    public UISprite m_Referee;
    public UISprite m_Try;

    public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
    public int m_DataIndex;

	// Use this for initialization
	void Start ()
    {
        // GameObject.Destroy is deferred to the end of the frame, so the UIPanel still exists for
        // the rest of this Start.
        UIPanel panel = this.GetComponent<UIPanel>();
        if (panel)
            GameObject.Destroy(panel);
	}
    
    /// <summary>
    /// Zero or negative values dim the icon to grey at half alpha and hide the label. Positive
    /// values show "x" and the number, so 3 gives "x3".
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
    
    private void InitialItem(int index)
    {
        // Earlier Select animations are stopped and the icon's scale is reset to 1, so a shrink or
        // bounce from before does not continue over the new contents.
        HOTween.Kill(m_Try);
        if( m_SelectIcon != null )
        {
            HOTween.Kill(m_SelectIcon);
            m_SelectIcon.transform.localScale = Vector3.one;
        }
        // The row may be null. In that case m_BikiniType keeps whatever value it had before, and
        // m_DataIndex still takes the new index.
        CSDataBaseScript.CSBikiniData bikini = CSDataBaseScript.GetInstance().m_BikiniDataArray[index];
        m_DataIndex = index;
        if( bikini != null )
            m_BikiniType = bikini.m_BikiniType;
        // Optional parts are hidden first. The branches below turn on only what applies to this
        // row.
        m_GetCircle.SetActiveRecursively(false);
        
        if( m_Try )
            m_Try.gameObject.SetActiveRecursively(false);
        if( m_Referee )
            m_Referee.transform.parent.gameObject.SetActiveRecursively(false);

        // The coin sprites default to the "UICHCoin" pair and are not rescaled here. Only the
        // coin-priced branches below swap in the "UICOIN" pair and set its scale from the atlas.
        m_BuyCoinIcon.spriteName = "UICHCoin";
		
        m_BuyCoinFrame.spriteName = "UICHCoin_Line";
		
        // The sale border and mark are hidden when there is no row, no bargain entry for the type,
        // or a saved count of -1. The `bikini == null` test comes first, so the array lookup is
        // never reached without a row. This method never turns the border and mark on.
        if( bikini == null || CSDataBaseScript.GetInstance().m_BargainBikinis.ContainsKey((int)m_BikiniType) == false || CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1 )
        {
            m_OnSaleBorder.gameObject.SetActiveRecursively(false);
            m_OnSaleMark.SetActiveRecursively(false);
        }
        
        // With no row, the photo is darkened to 0.25 grey, all three buttons are disabled, the
        // name is hidden and all four attributes are shown as zero.
        if( bikini == null )
        {
            m_BikiniPhoto.color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
            m_SelectButton.isEnabled = false;
            m_RentButton.isEnabled = false;
            m_BuyButton.isEnabled = false;
            m_BikiniName.gameObject.SetActiveRecursively(false);
            SetAttribute(m_MoeIcon, m_MoePlus, 0);
            SetAttribute(m_ArtIcon, m_ArtPlus, 0);
            SetAttribute(m_CreativeIcon, m_CreativePlus, 0);
            SetAttribute(m_SexyIcon, m_SexyPlus, 0);
            if( m_SelectIcon!=null )
                m_SelectIcon.gameObject.SetActiveRecursively(false);
        }
        else
        {
            // The referee comes from the selected scene's level data. m_SceneLevel minus one is
            // the array index, so level 1 reads element 0.
            if( m_Referee )
            {
                CSGlobalDefineScript.SCENE_TYPE scenetype = CSSelectScript.m_SelectScene.m_SceneType;
                int scenelevel = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
                CSDataBaseScript.CSSceneData scenedata = CSDataBaseScript.GetInstance().GetSceneData(scenetype);
                CSGlobalDefineScript.REFEREE_TYPE refereetype = scenedata.m_LevelDataArray[scenelevel].m_RefereeType;
                CSDataBaseScript.CSRefereeData refereedata = CSDataBaseScript.GetInstance().GetRefereeData(refereetype);
                if( refereedata != null )
                {
                    bool ispreferbikini = false;
                    // The bikini suits the referee when its value in the preferred attribute is
                    // positive and at least as large as each of the other three, with ties
                    // counting. For example, an ART preference with Art 2, Creative 2, Sexy 0 and
                    // Moe 1 is true, but Art 0 is always false. A preference outside these four
                    // cases leaves the flag false.
                    switch(refereedata.m_Prefer)
                    {
                        case CSGlobalDefineScript.ATTRIBUTE_TYPE.ART:
                            ispreferbikini =
                                bikini.m_BikiniArtValue > 0 &&
                                bikini.m_BikiniArtValue >= bikini.m_BikiniCreativeValue &&
                                bikini.m_BikiniArtValue >= bikini.m_BikiniSexyValue &&
                                bikini.m_BikiniArtValue >= bikini.m_BikiniMoeValue;
                            break;
                        case CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE:
                            ispreferbikini =
                                bikini.m_BikiniCreativeValue > 0 &&
                                bikini.m_BikiniCreativeValue >= bikini.m_BikiniArtValue &&
                                bikini.m_BikiniCreativeValue >= bikini.m_BikiniSexyValue &&
                                bikini.m_BikiniCreativeValue >= bikini.m_BikiniMoeValue;
                            break;
                        case CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE:
                            ispreferbikini =
                                bikini.m_BikiniMoeValue > 0 &&
                                bikini.m_BikiniMoeValue >= bikini.m_BikiniCreativeValue &&
                                bikini.m_BikiniMoeValue >= bikini.m_BikiniSexyValue &&
                                bikini.m_BikiniMoeValue >= bikini.m_BikiniArtValue;
                            break;
                        case CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY:
                            ispreferbikini =
                                bikini.m_BikiniSexyValue > 0 &&
                                bikini.m_BikiniSexyValue >= bikini.m_BikiniCreativeValue &&
                                bikini.m_BikiniSexyValue >= bikini.m_BikiniArtValue &&
                                bikini.m_BikiniSexyValue >= bikini.m_BikiniMoeValue;
                            break;
                    }
                    
                    if( ispreferbikini )
                    {
                        m_Referee.transform.parent.gameObject.SetActiveRecursively(true);
                        m_Referee.spriteName = refereedata.m_RefereePhotoName;
						// After changing the sprite name, the scale is set to the new atlas
						// sprite's inner width and height so it displays at that sprite's size.
						m_Referee.transform.localScale = new Vector3(m_Referee.GetAtlasSprite().inner.width, m_Referee.GetAtlasSprite().inner.height, 0.0f);

                    }
                }
            }
            SetAttribute(m_MoeIcon, m_MoePlus, bikini.m_BikiniMoeValue);
            SetAttribute(m_ArtIcon, m_ArtPlus, bikini.m_BikiniArtValue);
            SetAttribute(m_CreativeIcon, m_CreativePlus, bikini.m_BikiniCreativeValue);
            SetAttribute(m_SexyIcon, m_SexyPlus, bikini.m_BikiniSexyValue);
            m_BikiniPhoto.spriteName = bikini.m_BikiniIconName;
            m_BikiniName.text = bikini.m_BikiniNameCHT;
            // The select icon shows only when this item's type matches the bikini currently held
            // in CSSelectScript.
            if( m_BikiniType == CSSelectScript.m_SelectBikini.m_BikiniType )
            {
                if( m_SelectIcon!=null )
                    m_SelectIcon.gameObject.SetActiveRecursively(true);
            }
            else
            {
                if( m_SelectIcon!=null )
                    m_SelectIcon.gameObject.SetActiveRecursively(false);
            }
            // A present-type item never shows rent, buy or the rent group. It shows only
            // m_GetCircle, and only when the saved count is -1.
            if( bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE )
            {
                m_RentButton.gameObject.SetActiveRecursively(false);
                m_BuyButton.gameObject.SetActiveRecursively(false);
                m_RentGroup.SetActiveRecursively(false);
                if( CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1 )
                {
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    m_GetCircle.SetActiveRecursively(false);
                }
            }
            else if( bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BOTH_TYPE ||
                        bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE )
            {
                // A count of -1 hides all purchase controls and shows the circle. Otherwise rent
                // and buy are both offered, and a bargain entry for the type overrides the row's
                // prices.
                if( CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1 )
                {
                    m_RentButton.gameObject.SetActiveRecursively(false);
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_RentGroup.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    // Only the coin variant swaps to the "UICOIN" sprites. BOTH_TYPE keeps the
                    // "UICHCoin" default set earlier.
                    if( bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE )
                    {
                        m_BuyCoinIcon.spriteName = "UICOIN";
						m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height, 0.0f);
                        m_BuyCoinFrame.spriteName = "UICOIN_Line";
						m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height, 0.0f);
                    }
                    m_RentButton.gameObject.SetActiveRecursively(true);
                    m_BuyButton.gameObject.SetActiveRecursively(true);
                    if( CSDataBaseScript.GetInstance().m_BargainBikinis.ContainsKey((int)m_BikiniType) )
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainBikinis[(int)m_BikiniType];
                        m_RentPrice.text = bargain.m_RentPrice.ToString();
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                    {
                        m_RentPrice.text = bikini.m_RentPrice.ToString();
                        m_BuyPrice.text = bikini.m_BuyPrice.ToString();
                    }
                    m_RentGroup.SetActiveRecursively(true);
                    // The rent count shows the saved count as it is, so a count of 0 displays "0".
                    m_RentCount.text = CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count.ToString();
                }
			}
			else if( bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE )
			{
                // This is buy only. The "UICOIN" sprites are applied before the count check, so
                // they change even when the buy button ends up hidden.
                m_RentGroup.SetActiveRecursively(false);
                m_RentButton.gameObject.SetActiveRecursively(false);
				m_BuyCoinIcon.spriteName = "UICOIN";
				m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height, 0.0f);
				m_BuyCoinFrame.spriteName = "UICOIN_Line";
				m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height, 0.0f);
				if( CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1 )
                {
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    m_BuyButton.gameObject.SetActiveRecursively(true);
                    if( CSDataBaseScript.GetInstance().m_BargainBikinis.ContainsKey((int)m_BikiniType) )
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainBikinis[(int)m_BikiniType];
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                    {
                        m_BuyPrice.text = bikini.m_BuyPrice.ToString();
                    }
                }
			}
			else if( bikini.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCHCOIN_TYPE )
			{
                // This matches the coin buy-only branch except that it keeps the "UICHCoin"
                // sprites set earlier in this method.
                m_RentGroup.SetActiveRecursively(false);
                m_RentButton.gameObject.SetActiveRecursively(false);
                if( CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1 )
                {
                    m_BuyButton.gameObject.SetActiveRecursively(false);
                    m_GetCircle.SetActiveRecursively(true);
                }
                else
                {
                    m_BuyButton.gameObject.SetActiveRecursively(true);
                    if( CSDataBaseScript.GetInstance().m_BargainBikinis.ContainsKey((int)m_BikiniType) )
                    {
                        CSDataBaseScript.CSBargain bargain = CSDataBaseScript.GetInstance().m_BargainBikinis[(int)m_BikiniType];
                        m_BuyPrice.text = bargain.m_BuyPrice.ToString();
                    }
                    else
                    {
                        m_BuyPrice.text = bikini.m_BuyPrice.ToString();
                    }
                }
			}
        }
    }

    /// <summary>
    /// Select(true) plays the looping try fade instead of the icon bounce when a try sprite exists
    /// and the saved count is exactly 0. The fade runs alpha 0→1 every 0.25 s, yoyo, with no end. A
    /// count of -1 or above 0 bounces the icon from 0.3 to 1 over 0.5 s. Select(false) stops the
    /// fade, shrinks the icon to 0.3, and hides it in SelectFadeOutFinish.
    /// </summary>
    public void Select(bool enable)
    {
        // Without a select icon, nothing happens, and that includes the try fade.
        if( m_SelectIcon == null )
            return;
        if( enable )
        {
            if( m_Try && CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == 0 )
            {
                m_Try.gameObject.SetActiveRecursively(true);
                m_Try.alpha = 0.0f;
                // Killing the tween before starting it keeps repeated Select(true) calls from
                // stacking two endless alpha tweens on the same sprite.
                HOTween.Kill(m_Try);
                HOTween.To(m_Try, 0.25f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));
            }
            else
            {
                m_SelectIcon.gameObject.SetActiveRecursively(true);
                m_SelectIcon.transform.localScale = Vector3.one * 0.3f;
                CSFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one, 0.5f, EaseType.EaseOutBounce);
            }
        }
        else
        {
            if( m_Try )
            {
                HOTween.Kill(m_Try);
                m_Try.gameObject.SetActiveRecursively(false);
            }
            // The shrink runs even if the icon is already hidden. The callback hides it once the
            // 0.5 s tween completes.
            CSFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one * 0.3f, 0.5f, EaseType.EaseOutQuad, SelectFadeOutFinish, 0.0f);
        }
    }
    
    private void SelectFadeOutFinish()
    {
        // Unity's overloaded equality makes a destroyed icon compare equal to null, so this check
        // also covers an icon destroyed during the tween.
        if( m_SelectIcon != null )
            m_SelectIcon.gameObject.SetActiveRecursively(false);
    }
}
