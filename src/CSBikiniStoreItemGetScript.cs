using UnityEngine;

public class CSBikiniStoreItemGetScript : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
        // Spins about its local forward axis at 0.5 radians per second, frame-rate independent.
        this.transform.RotateAroundLocal(Vector3.forward, Time.deltaTime * 0.5f);
	}
}
