/*
 * Destroys whatever enters its trigger. On a solid collision it destroys the other object's parent
 * when there is one, and otherwise the object itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rock_collider : MonoBehaviour
{

    void OnTriggerEnter(Collider collider)
    {
        Destroy(collider.gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.transform.parent != null)
        {
            Destroy(col.transform.parent.gameObject);
        }
        else
        {
            Destroy(col.gameObject);
        }
    }

}
