/*
 * On start, checks that the attribute groups and index numbers are paired one to one before
 * walking them.
 */
using UnityEngine;

public class CSBikiniSelectItemScript : MonoBehaviour
{
  public GameObject[]     m_AttributeGroup;
  public int[]            m_IndexNumber;
  // Use this for initialization
  void Start () 
  {
    // Returns early if either array is empty.
    if(m_IndexNumber.Length == 0 || m_AttributeGroup.Length == 0) return;
    // Also returns if the counts differ.
    if(m_IndexNumber.Length != m_AttributeGroup.Length) return;

    for(int i=0; i<m_AttributeGroup.Length; i++)
    {
    }
  }
}
