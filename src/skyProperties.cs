using UnityEngine;

public class skyProperties : MonoBehaviour {
    private AudioSource L1as;
    // Use this for initialization
    void Start () {
        L1as = GetComponent<AudioSource>();
        // Mute is read once at start. Toggling MUTE later does not affect this source until it is
        // loaded again.
        if (PlayerPrefs.GetInt("MUTE", 0) == 1)
        {
            L1as.mute = true;
        }

    }
	
	// Update is called once per frame
	void Update () {
      
    }
}
