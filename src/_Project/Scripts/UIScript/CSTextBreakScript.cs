/*
 * Wraps a UILabel's text by inserting a line break before every m_BreakCount-th character. It
 * re-runs whenever the label's text differs from its last result.
 */
using UnityEngine;

public class CSTextBreakScript : MonoBehaviour 
{
    public int  m_BreakCount = 0;

    protected UILabel           m_Lebel = null;
    protected string            m_BrokenText = null;

	void Start () 
    {
        this.m_Lebel = this.GetComponent<UILabel>();
	}
	
	void Update () 
    {
        if (this.m_Lebel.text != this.m_BrokenText)
            Refresh();
	}


    void Refresh()
    {
        int len = this.m_Lebel.text.Length;
        char[] chs = this.m_Lebel.text.ToCharArray();
        string sTemp = string.Empty;
        for (int i = 0; i < len; ++i )
        {
            // For example, with a count of 3, "abcdefg" becomes "abc\ndef\ng". A count of zero or
            // less leaves the text as it is.
            if ( i != 0 && this.m_BreakCount > 0 && i % this.m_BreakCount == 0 )
            {
                sTemp += "\n" + chs[i];
            }
            else
            {
                sTemp += chs[i];
            }
        }

        this.m_Lebel.text = sTemp;
        // Stored so that Update skips text this method has already broken.
        this.m_BrokenText = sTemp;
    }
}
