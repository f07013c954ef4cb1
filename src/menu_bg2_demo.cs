/*
 * Menu background ball on a lower row (y -4) with weaker upward kicks of 150 to 199; it returns to
 * x -6.5 once x reaches -0.5.
 */
using UnityEngine;

public class menu_bg2_demo : MonoBehaviour {

    Rigidbody rb;

    void Start () {
        rb = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision col)
    {
        if (transform.position.x >= -0.5f)
        {
            transform.position = new Vector3(-6.5f, -4, -0.5f);
        }
        rb.velocity = Vector3.zero;
        rb.AddForce(new Vector3(10, Random.Range(150, 200), 0));
    }
}
