/*
 * Holds the name sprite, photo sprite and angel type for one entry.
 */
using UnityEngine;

public class CSAngelItemScript2 : MonoBehaviour
{
  public UISprite m_AngelName;
  public UISprite m_AngelPhoto;
  public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
}
