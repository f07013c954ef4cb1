/*
 * Menu background ball: every collision clears its velocity and kicks it right and up; once x
 * reaches -0.5, it jumps back to x -6.5.
 */
using UnityEngine;

public class menu_bg1_demo : MonoBehaviour {

    Rigidbody rb;

    void Start () {
        rb = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision col)
    {
        if(transform.position.x >= -0.5f)
        {
            transform.position = new Vector3(-6.5f, 1, -0.5f);
        }
        rb.velocity = Vector3.zero;
        rb.AddForce(new Vector3(10, Random.Range(250, 300), 0));
    }
}
