/*
 * Shows one photo slot for an angel, bikini and slot index. InitialPhoto looks up the small image
 * path: an empty or null path shows the locked slot, and any other path shows a rank badge and
 * loads the file into a new texture. OnClick opens a preview prefab under the UIAnchor object,
 * unless a preview panel is already there, and sends it the full-size image path for the stored
 * slot.
 */
using UnityEngine;
using System.IO;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSCollectBikiniPhotoButtonScript : MonoBehaviour 
{
    //小圖背景
    public UISprite m_BG;

    //小圖
    public UITexture m_Photo;

    //小圖鎖
    public GameObject m_Lock;

    //小圖評級
    public UISprite m_Rank;

    //點圖放大按鈕
    public UIButton m_Button;

    //實拉相簿
    public GameObject m_PreView;

    protected CSGlobalDefineScript.ANGEL_TYPE m_Angel;

    protected CSGlobalDefineScript.BIKINI_TYPE m_Bikini;

    //此時格式裡的index
    protected int m_Index;

    //初始化小圖片
    public void InitialPhoto(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int index)
    {
        // Stored for OnClick, which rebuilds the full-size path from these three values.
        m_Angel = angel;

        m_Bikini = bikini;

        m_Index = index;

        //讀取路徑
        string ImagePath = CSPhotoAlbumDataScript.GetSmallImagePath(angel, bikini, index);

        //判斷是否有路徑，有的話就表示照過相，沒有則反之
        if (string.IsNullOrEmpty(ImagePath) == true)
        {
            //隱藏Rank
            m_Rank.gameObject.SetActiveRecursively(false);

            //隱藏 小圖
            m_Photo.gameObject.SetActiveRecursively(false);

            //開啟黑色的小圖背景
            m_BG.fillCenter = true;

            //開啟小圖鎖
            m_Lock.SetActiveRecursively(true);

            // A locked slot disables the button, so OnClick can't open a preview of a photo that
            // isn't there.
            m_Button.isEnabled = false;
        }
        else
        {
            //開啟Rank
            m_Rank.gameObject.SetActiveRecursively(true);

            //取得分數
            CSGlobalDefineScript.PHOTORANK_TYPE score = CSPhotoAlbumDataScript.GetImageRank(angel, bikini, index);

            //設定評級
            if (score == CSGlobalDefineScript.PHOTORANK_TYPE.EXCELLENT)
            {
                // EXCELLENT maps to UIRank_1, GREAT to UIRank_2 and GOOD to UIRank_3. Any other
                // rank hides the badge while the photo itself still shows.
                m_Rank.spriteName = "UIRank_1";
            }
            else if (score == CSGlobalDefineScript.PHOTORANK_TYPE.GREAT)
            {
                m_Rank.spriteName = "UIRank_2";
            }
            else if (score == CSGlobalDefineScript.PHOTORANK_TYPE.GOOD)
            {
                m_Rank.spriteName = "UIRank_3";
            }
            else
            {
                //隱藏Rank
                m_Rank.gameObject.SetActiveRecursively(false);
            }

            //開啟小圖
            m_Photo.gameObject.SetActiveRecursively(true);

            //關閉黑色的小圖背景
            m_BG.fillCenter = false;

            //關閉小圖鎖
            m_Lock.SetActiveRecursively(false);

            m_Button.isEnabled = true;

            // Reads the whole file synchronously when the slot is set up.
            byte[] ImageBytes = File.ReadAllBytes(ImagePath);

            // The 160×100 RGB565 mipmapped texture is only a starting point. LoadImage resizes it
            // to the decoded image.
            Texture2D ImageTexture = new Texture2D(160, 100, TextureFormat.RGB565, true);

            //設定格式
            ImageTexture.filterMode = FilterMode.Trilinear;

            ImageTexture.anisoLevel = 2;

            ImageTexture.LoadImage(ImageBytes);

            // The photo widget is turned off while its texture is swapped and turned back on
            // afterwards.
            NGUITools.SetActive(m_Photo.gameObject, false);

            // Each call creates a new Texture2D, so the one assigned before is destroyed instead
            // of being kept alive.
            if (m_Photo.mainTexture != null)
            {
                Destroy(m_Photo.mainTexture);
            }

            m_Photo.mainTexture = ImageTexture;

            m_Photo.MarkAsChanged();

            NGUITools.SetActive(m_Photo.gameObject, true);
        }
    }

    /// <summary>
    /// Called by the control script's FadeOut to hide the thumbnail.
    /// </summary>
    public void DisablePhoto()
    {
        m_Photo.gameObject.SetActiveRecursively(false);
    }

    //按下此按鈕
    private void OnClick()
    {
        // Previews are parented under the object tagged UIAnchor.
        GameObject _AngelUIPanel = GameObject.FindGameObjectWithTag("UIAnchor");

        //判斷是否有實際相簿就不執行以下動作
        if (_AngelUIPanel.GetComponentInChildren<CSCollectPreviewPanelScript>() != null) return;

        //獲得預覽panel
        GameObject _Preview = Instantiate(m_PreView, Vector3.zero, Quaternion.identity) as GameObject;

        _Preview.transform.parent = _AngelUIPanel.transform;
        
        _Preview.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);

        _Preview.transform.localScale = Vector3.one;

        //送出預覽訊息
        string path = CSPhotoAlbumDataScript.GetImagePath(m_Angel, m_Bikini, m_Index);
        // Sends the full-size image path, not the small one used for the thumbnail.
        _Preview.SendMessage("PreviewPhoto", path, SendMessageOptions.RequireReceiver);
        CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
    }
}
