/*
 * Fills one store entry from a product type, a count-or-description string and a price. It removes
 * the entry's own UIPanel so its widgets are drawn and clipped by the enclosing scroll panel. A
 * count starting with a digit is shown as a coin amount with no description or restore button. Any
 * other text is shown as the description instead, with the count label hidden.
 */
using UnityEngine;

public class CSIAPStoreItemScript : MonoBehaviour
{
    public UILabel m_CountLabel;
    public UILabel m_IAPDescLabel;
    public UILabel m_PriceLabel;
    public UISprite m_IAPIcon;
    public UISprite m_IAPIcon2;
    public CSIAPStoreButtonScript m_BuyButton;
    public CSIAPStoreButtonScript m_RestoreButton;

    void Start()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }
    }

    public void InitialItem(IAP_PRODUCT type, string count, string price)
    {
        // Only the buy button gets the product type; the restore button routes by its object name.
        m_BuyButton.m_ProductType = type;
        m_CountLabel.text = "x" + count;
        m_PriceLabel.text = price;
        // count must be non-empty, since index 0 is read. For example "100" shows "x100" and the
        // coin icon picked by the type's range. A type outside both coin ranges leaves both icons
        // as they were.
        if (char.IsDigit(count, 0))
        {
            //child-hood coin, don't have description
            if (type >= IAP_PRODUCT.BUY_CHILDHOOD_COIN_1 && type <= IAP_PRODUCT.BUY_CHILDHOOD_COIN_5)
            {
                m_IAPIcon.gameObject.SetActiveRecursively(true);
                m_IAPIcon2.gameObject.SetActiveRecursively(false);
            }
            else if (type >= IAP_PRODUCT.BUY_GAME_COIN_1 && type <= IAP_PRODUCT.BUY_GAME_COIN_5)
            {
                m_IAPIcon.gameObject.SetActiveRecursively(false);
                m_IAPIcon2.gameObject.SetActiveRecursively(true);
            }
            m_IAPDescLabel.gameObject.SetActiveRecursively(false);
            if (m_RestoreButton != null)
            {
                m_RestoreButton.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            m_CountLabel.gameObject.SetActiveRecursively(false);
            m_IAPIcon.gameObject.SetActiveRecursively(false);
            m_IAPIcon2.gameObject.SetActiveRecursively(true);
            m_IAPDescLabel.gameObject.SetActiveRecursively(true);
            m_IAPDescLabel.text = count;
            if (m_RestoreButton != null)
            {
                m_RestoreButton.gameObject.SetActiveRecursively(true);
            }
        }

        UIPanel panel = GetComponent<UIPanel>();
        if (panel)
        {
            Destroy(panel);
        }
    }
}
