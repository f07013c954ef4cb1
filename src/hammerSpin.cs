using UnityEngine;

public class hammerSpin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The spin is a fixed 5 degrees per frame, so its speed follows the frame rate.
        transform.Rotate(0, 5, 0, Space.Self);

    }
}
