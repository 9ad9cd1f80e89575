/*
 * Holds a reference to a UIRoot and has no behaviour of its own.
 */
using UnityEngine;

public class CSUIRootResizeScript : MonoBehaviour 
{
    public UIRoot       m_Root = null;
}
