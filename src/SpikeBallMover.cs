using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Projectile that flies along its local right axis at a fixed speed and is destroyed on its first
/// collision.
/// </summary>
public class SpikeBallMover : MonoBehaviour
{
    public float speed;
    Rigidbody Brb;
    // Use this for initialization
    void Start()
    {
        Brb = GetComponent<Rigidbody>();
        // The velocity is set once; after that the physics engine moves the ball.
        Brb.velocity = transform.right * speed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        {
            Destroy(gameObject);
        }
    }
}
