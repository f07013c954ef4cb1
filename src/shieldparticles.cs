using UnityEngine;

public class shieldparticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Turns 10 degrees about world X each frame, so the spin speed follows the frame rate.
        this.transform.Rotate(10f, 0.0f, 0.0f, Space.World);
    }
}
