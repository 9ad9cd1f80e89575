/*
 * Handles a click on this button by checking its object name. A name containing Credit or Trophy
 * sends Switch with that word to the target object, with no error if nothing receives it, while a
 * name containing Facebook sends nothing. Every click, matched or not, then plays the click sound
 * and a click effect whose start and end sizes are the same value.
 */
using UnityEngine;

public class CSOtherPanelButtonScript : MonoBehaviour 
{
  public GameObject m_IvokeObjet;
  void OnClick()
  {
    
    if(gameObject.name.Contains("Credit"))
    {
      if(m_IvokeObjet)
      {
        m_IvokeObjet.SendMessage("Switch","Credit",SendMessageOptions.DontRequireReceiver);  
      }
    }
    else  if(gameObject.name.Contains("Facebook"))
    {
      
    }
    else  if(gameObject.name.Contains("Trophy"))
    {
       if(m_IvokeObjet)
      {
        m_IvokeObjet.SendMessage("Switch","Trophy",SendMessageOptions.DontRequireReceiver);  
      }
    }
    
    CSAudioManager.PlaySound(CSAudioManager.LIST_GLOBAL.BUTTON_CLICK);
    GameObject buttonClickEffect = CSEffectManagerScript.PlaySprite((int)CSGlobalDefineScript.HTSPRITE_EFFECT.UIBUTTONCLICK,transform,CSEffectManagerScript.CAMERA_TYPE.CAMERA_2D);
    HTSpriteSheet sheet = buttonClickEffect.GetComponent<HTSpriteSheet>();
    if(sheet)
    {
      sheet.sizeStart = CSGlobalDefineScript.m_UIButtonClickEffectSize;
      sheet.sizeEnd = CSGlobalDefineScript.m_UIButtonClickEffectSize;
    }
  }
}
