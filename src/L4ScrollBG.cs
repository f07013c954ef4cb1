/*
 * Each frame, sets the Rigidbody's velocity leftward at a speed read from the saved "SpeedBy"
 * preference.
 */
using UnityEngine;
public class L4ScrollBG : MonoBehaviour
{
    Vector2 velocity;
    Rigidbody rb;

    int SpeedBy = 5;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Read every frame, so the initial 5 is replaced; a missing key returns 0 and stops
        // movement.
        SpeedBy = PlayerPrefs.GetInt("SpeedBy");
        velocity = new Vector2(-SpeedBy, 0);
        rb.velocity = velocity;
    }
}
