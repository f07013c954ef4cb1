using UnityEngine;
using UnityEngine.SceneManagement;

public class playerRoll : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins 5 degrees per frame around the local Z axis, so the speed depends on the frame
        // rate.
        transform.Rotate(0, 0, -5, Space.Self);
    }
}
