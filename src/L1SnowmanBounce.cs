/*
 * Keeps an object hopping: each touch with a ground-tagged collider clears its velocity and pushes
 * it left and up by 200 to 249, while touching an enemy-tagged object destroys it.
 */
using UnityEngine;

public class L1SnowmanBounce : MonoBehaviour {

    Rigidbody rb;
    private Vector3 velocity;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "ground")
        {
            rb.velocity = Vector3.zero;
            rb.AddForce(new Vector3(-80f, Random.Range(200,250), 0));

        }

        if (col.gameObject.tag == "enemy")
        {
            Destroy(gameObject);
        }
    }

}
