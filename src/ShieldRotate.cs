using UnityEngine;

public class ShieldRotate : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Spins 5 degrees per frame around the world Y axis, so the speed depends on the frame
        // rate.
        transform.Rotate(0, 5, 0, Space.World);

    }
}
