/*
 * Destructible obstacle: when the player, the shielded player or a bullet hits it, by collision or
 * by particle hit, it spawns the rockexplosion prefab at its position and destroys itself. When a
 * pickup tagged coin, magnet, shield, diamond, crystal or gift overlaps its trigger, the pickup is
 * destroyed instead and the obstacle stays.
 */
using UnityEngine;

public class obstacle : MonoBehaviour {

    private Vector3 velocity;



    public GameObject rockexplosion;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "player" || col.gameObject.tag == "playershield")
        {
            Instantiate(rockexplosion, transform.position, new Quaternion());
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "bullet")
        {

            Instantiate(rockexplosion, transform.position, new Quaternion());
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Particle-system hits arrive here rather than in OnCollisionEnter, so bullets fired as
    /// particles also destroy the obstacle.
    /// </summary>
    void OnParticleCollision(GameObject go)
    {
        if (go.gameObject.tag == "bullet")
        {
            Instantiate(rockexplosion, transform.position, new Quaternion());
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Removes pickups that overlap the obstacle so none are left inside it; any other tag is
        // ignored.
        if (other.gameObject.tag == "coin")
        {

            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "magnet")
        {
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "shield")
        {
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "diamond")
        {
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "crystal")
        {
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "gift")
        {
            Destroy(other.gameObject);
        }
    }
}
