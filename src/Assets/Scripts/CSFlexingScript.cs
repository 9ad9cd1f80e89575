/*
 * At start, scales the object up on each axis for screens larger than 1024 by 768. For example, a
 * 2048-wide screen doubles the x scale.
 */
using UnityEngine;

public class CSFlexingScript : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
        float _scalex = 1;
        if (Screen.width > 1024)
            _scalex = (float)Screen.width / 1024;
        float _scaley = 1;
        if (Screen.height > 768)
            _scaley = (float)Screen.height / 768;
        transform.localScale = new Vector3(transform.localScale.x * _scalex, transform.localScale.y * _scaley, 1);
	}
}
