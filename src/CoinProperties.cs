using UnityEngine;

public class CoinProperties : MonoBehaviour
{



    public float range = 4;

    // Start is called before the first frame update
    void Start()
    {
        // Shifts the coin vertically by up to range units either way, so 4 gives a spread of y
        // plus or minus 4.
        transform.position = new Vector3(transform.position.x, transform.position.y - range * Random.Range(-1f, 1f), transform.position.z);
    }
    
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 5, 0);
    }

    void OnTriggerEnter(Collider other)
    {
        // Removes any other coin it touches so overlapping coins do not stack.
        if(other.gameObject.tag == "coin")
        {
            Destroy(other.gameObject);
        }
    }
}
