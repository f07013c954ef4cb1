using UnityEngine;

public class charMove : MonoBehaviour
{
    // Start is called before the first frame update
    Transform lookAt;
    Vector3 startOffset;

    void Start()
    {
        // Follows the object tagged "spwanertag" at its starting offset.
        lookAt = GameObject.FindGameObjectWithTag("spwanertag").transform;
        startOffset = transform.position - lookAt.position;

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = lookAt.position + startOffset;

    }
}
