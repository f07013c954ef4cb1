using UnityEngine;

public class BulletMover : MonoBehaviour
{
    // Start is called before the first frame update

    public float speed;
    float lifetime = 2.5f;
    Rigidbody Brb;

    /// <summary>
    /// Fires along the object's local right axis and self-destructs after 2.5 seconds if it hits
    /// nothing.
    /// </summary>
    void Start()
    {
        Brb = GetComponent<Rigidbody>();
        Brb.velocity = transform.right * speed;
        Destroy(gameObject, lifetime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Any collision removes the bullet, whatever it hits.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        Destroy(gameObject);
    }

}
