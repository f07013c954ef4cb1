/*
 * Adds an AudioSource, then plays the attached particle system and the explosion clip once at 0.2
 * volume. The source property looks the component up on every access, so AddComponent must run
 * first.
 */
using UnityEngine;

public class rockexplosionscript : MonoBehaviour
{
    private ParticleSystem expParticles;

    public AudioClip audio_explosion;
    AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }
    int Chances;

    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        source.clip = audio_explosion;
        source.playOnAwake = false;
        expParticles = GetComponent<ParticleSystem>();
        expParticles.Play();
        source.PlayOneShot(audio_explosion, 0.2f);

    }
}
