/*
 * Menu background ball with the same bounce loop, but stronger kicks and a farther-right range:
 * once x reaches 7, it restarts at x 1.
 */
using UnityEngine;

public class menu_bg3_demo : MonoBehaviour {

    Rigidbody rb;

    void Start () {

        rb = GetComponent<Rigidbody>();
    }

   void OnCollisionEnter(Collision col)
    {
        if (transform.position.x >= 7)
        {
            transform.position = new Vector3(1, 2, -0.5f);
        }
        rb.velocity = Vector3.zero;
        rb.AddForce(new Vector3(25, Random.Range(300, 350), 0));
    }
}
