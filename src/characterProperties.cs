using UnityEngine;

public class characterProperties : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 1 degree per frame around Y, so speed depends on frame rate.
        transform.Rotate(0, 1, 0);
    }
}
