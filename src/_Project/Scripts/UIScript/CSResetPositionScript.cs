/*
 * Holds a left or right placement type, an offset and a stored original position for other code to
 * read or set; GetOffset returns the zero vector.
 */
using UnityEngine;

public class CSResetPositionScript : MonoBehaviour
{
    public POSITIONTYPE m_PositionType;
    public Vector3 m_Offset = new Vector3( 176, 0, 0 );
	protected Vector3 m_OriginalPosition;
	
    public Vector3 OriginalPosition 
	{
		get
		{
			return this.m_OriginalPosition;
		}
		
		set
		{
			this.m_OriginalPosition = value;
		}
	}

	void Start () 
    {
	}

    public Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public enum POSITIONTYPE
    {
        LEFT = 0,
        RIGHT,
    }
}
