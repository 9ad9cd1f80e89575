/*
 * Shows one swimring cell. Enable sets the icon, sizes it to the atlas sprite, dims and disables
 * the cell when the saved count is 0, and stores the type. OnClick opens a preview under the
 * UIAnchor object and sends it the stored swimring type.
 */
using UnityEngine;

public class CSCollectSwimringScript : MonoBehaviour 
{
    public UISprite m_SwimringIcon;
    
    public UIButton m_Button;

    public GameObject m_Preview;

    protected CSGlobalDefineScript.SWIMRING_TYPE m_Type;

    protected CSAngelScript m_Angel;

	void Start () 
    {
        m_Angel = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
	}

    public void Enable(CSDataBaseScript.CSSwimringData data)
    {
        //設定泳圈圖片
        m_SwimringIcon.spriteName = data.m_SwimringIconName;

        // Set after the sprite name so the scale matches the new sprite.
        m_SwimringIcon.transform.localScale = 
            new Vector3(m_SwimringIcon.GetAtlasSprite().inner.width, m_SwimringIcon.GetAtlasSprite().inner.height, 0);
        
        //泳圈數量是否為0
        if (CSSaveDataScript.m_SwimringSaveArray[(int)data.m_SwimringType].m_Count == 0)
        {
            //變色
            m_SwimringIcon.color = Color.black;

            // Only a count of exactly 0 disables the cell. Any other value, including −1, leaves
            // it white and clickable.
            m_Button.isEnabled = false;
        }
        else
        {
            m_SwimringIcon.color = Color.white;

            m_Button.isEnabled = true;
        }

        // Stored for OnClick, which passes it to the preview.
        m_Type = data.m_SwimringType;
    }

    private void OnClick()
    {
        // If no preview prefab is assigned, a click does nothing and plays no sound.
        if (m_Preview != null)
        {
            GameObject _PreviewObj = Instantiate(m_Preview, Vector3.zero, Quaternion.identity) as GameObject;

            _PreviewObj.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;

            _PreviewObj.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);

            _PreviewObj.transform.localScale = Vector3.one;

            _PreviewObj.SendMessage("PreviewSwimring", m_Type, SendMessageOptions.RequireReceiver);

            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.BUTTON_CLICK);
        }
    }
}
