using UnityEngine;

public class CSDoNotDestroyScript : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
	}
	
}
