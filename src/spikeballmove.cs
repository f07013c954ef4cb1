using UnityEngine;

public class spikeballmove : MonoBehaviour {
    public float speed;

    private Rigidbody Srb;
	// Use this for initialization
	void Start () {
        Srb =  GetComponent<Rigidbody>();
        // Velocity is set once along the facing direction. Changing speed afterward has no effect.
        Srb.velocity = transform.forward * speed;
		
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Rotate(0.0f, 0.0f, 5f, Space.World);
	}
}
