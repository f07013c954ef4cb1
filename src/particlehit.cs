/*
 * Plays the explosion particles and sound, then destroys itself after 1.3 s. It reads the saved
 * lives: with any left, it reloads the current level, and with none, it records game over and
 * loads the GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class particlehit : MonoBehaviour
{
    private ParticleSystem ballParticles;

    public AudioClip audio_explosion;

    int Chances;

    private Transform lookAt;
    private Vector3 startOffset;

    /// <summary>
    /// The property looks the component up on every access, so it works only after the AddComponent
    /// call in Start.
    /// </summary>
    AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        source.clip = audio_explosion;
        source.playOnAwake = false;

        ballParticles = GetComponent<ParticleSystem>();
        ballParticles.Play();
        Destroy(gameObject, 1.3f);

        source.PlayOneShot(audio_explosion, 0.5f);
        Chances = PlayerPrefs.GetInt("Chances", 0);
        if (Chances > 0)
        {
            // Both delays are 1.2 s, so the scene change fires before this object is destroyed at
            // 1.3 s.
            Invoke("Reload", 1.2f);
        }
        else if (Chances <= 0)
        {
            PlayerPrefs.SetInt("GameOver", 1);
            PlayerPrefs.SetInt("LifeGiven", 0);
            // Stores DiffLevel under the key formed from the level name plus "star", for example
            // "Level2star".
            PlayerPrefs.SetInt(PlayerPrefs.GetString("CurrentLvl") + "star", PlayerPrefs.GetInt("DiffLevel", 0));
            Invoke("Die", 1.2f);
        }       
    }
    void Reload()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("CurrentLvl", "Levels"));
    }
    void Die()
    {
        SceneManager.LoadScene("GameOver");
    }


}
