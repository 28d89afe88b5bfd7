using System.Collections;
using UnityEngine;

/// <summary>
/// Puffs particles for 1.5 seconds on each toggle; the sound replays only after a puff has
/// finished.
/// </summary>
public class EnvironmentWaterCooler : MonoBehaviour
{
    private AudioClip sound;
    private bool canPlaySound;

    private void Start()
    {
        // Load values.
        gameObject.AddComponent<AudioSource>();
        // Emission starts off so the cooler is still until ToggleParticleSystem is called.
        particleEmitter.emit = false;
        sound = Camera.main.GetComponent<Init>().sound[35];
        canPlaySound = true;
    }

    IEnumerator SetParticleSystem()
    {
        yield return new WaitForSeconds(1.5f);

        // Stop these particles from being so smoove.
        particleEmitter.emit = false;
        canPlaySound = true;
    }

    public void ToggleParticleSystem()
    {
        particleEmitter.emit = true;
        
        // canPlaySound stops overlapping sounds when the cooler is toggled again during a puff.
        if (canPlaySound) { audio.PlayOneShot(sound); canPlaySound = false; }
        
        // Each toggle restarts the timer, so a puff lasts 1.5 seconds from the latest toggle.
        StopAllCoroutines();
        StartCoroutine(SetParticleSystem());
    }
}
