using UnityEngine;

/// <summary>
/// Keeps the camera at its starting offset from the object tagged "characterList", following
/// without rotating.
/// </summary>
public class camera_move : MonoBehaviour
{
    // Start is called before the first frame update
    Transform lookAt;
    Vector3 startOffset;

    void Start()
    {
        lookAt = GameObject.FindGameObjectWithTag("characterList").transform;
        // Offset is taken once in Start, so later moves of the camera itself are overwritten each
        // frame.
        startOffset = transform.position - lookAt.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = lookAt.position + startOffset;
    }
}
