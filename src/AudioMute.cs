using UnityEngine;

/// <summary>
/// Applies the stored mute setting once at start; it never unmutes.
/// </summary>
public class AudioMute : MonoBehaviour
{

    // Start is called before the first frame update

    AudioSource L1as;
    void Start()
    {
        L1as = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("MUTE", 0) == 1)
        {
            L1as.mute = true;
        }


    }

}
