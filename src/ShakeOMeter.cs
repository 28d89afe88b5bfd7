/*
 * Tracks a fear value that rises while the player keeps looking around and falls after they hold
 * still. Update turns mouse movement into a delayed switch to the unrelaxed state. While
 * unrelaxed, CalculateFrightLevel raises shakeMagnitude toward 1.0 and schedules a return to
 * relaxed once the mouse stops. Decay begins only after a further five-second cooldown.
 * SetLevelOfFrightness maps the value to a level and a heart rate, and a self-restarting coroutine
 * plays the heartbeat at that rate.
 */
using System.Collections;
using UnityEngine;

public class ShakeOMeter : MonoBehaviour
{
    // For value clamping.
    public enum emotionLevels { Normal, Frightened, Terrified, Insanity }
    public float shakeMagnitude;
    public float shakeCooldown;
    public float shakeFrequency;
    public float shakeSafePointNormal;
    public float shakeSafePointFrightened;
    public float shakeSafePointTerrified;
    public float shakeSafePointInsanity;
    public float shakeClimaxPoint;
    public bool isRelaxed;
    public bool viewHasChanged;
    public float shakeDeltaTime;

    // Recovery.
    public bool safeRelaxation;
    public bool startRelaxation;
    
    //HeartBeat
    public float heartRate;
    public AudioClip sound;
    public emotionLevels levelOfFrightness;

    void Start()
    {
        // Growth per second while unrelaxed, so going from 0 to 1.0 takes about 18 seconds.
        shakeFrequency = 0.055f;              // How fast to grow frightlevel.
        // Decay per second once relaxation has started, so a value of 1.0 drains in 25 seconds.
        shakeCooldown = 0.04f;                // How fast to decrease approximate 60 secs.
        shakeClimaxPoint = 1.0f;              // Max growth.
        shakeMagnitude = 0f;                  // Normal.
        isRelaxed = true;                     // Player starts out as relaxed.
        safeRelaxation = false;               // Tools.
        heartRate = 3;

        // Load heartbeat sound.
        sound = GetComponent<Init>().sound[9];

        shakeSafePointNormal       = 0.10f;
        shakeSafePointFrightened   = 0.25f;
        shakeSafePointTerrified    = 0.50f;
        shakeSafePointInsanity     = 0.75f;

        StartCoroutine(SetHeartBeat());
    }
    
    void Update()
    {
        // Check if mouse has moved, relaxed state.
        if (isRelaxed && !safeRelaxation && Screen.lockCursor)
        {
            // Both axes must be non-zero in the same frame to count as movement.
            if (Input.GetAxis("Mouse X") != 0f && Input.GetAxis("Mouse Y") != 0f) { viewHasChanged = true; }
            else { viewHasChanged = false; }
        }
        
        // safeRelaxation keeps to one pending switch to unrelaxed; it clears once that switch lands.
        if (viewHasChanged && isRelaxed && !safeRelaxation) { safeRelaxation = true; StartCoroutine(SetRelaxation(false, 3f)); }
        
        if (!isRelaxed)
        {
            CalculateFrightLevel();
            safeRelaxation = false;
        }

        if (isRelaxed)
        {
            shakeDeltaTime = Time.deltaTime;

            // Decay waits for startRelaxation, which RelaxCooldown sets five seconds after calm is
            // detected.
            if (shakeMagnitude > 0.0f && startRelaxation)
            {
                shakeMagnitude -= shakeDeltaTime * shakeCooldown;
                SetLevelOfFrightness();
            }

            // Reset.
            if (shakeMagnitude <= 0.0f && startRelaxation)
            {   // Reset.
                levelOfFrightness = emotionLevels.Normal;
                startRelaxation = false;
            }
        }
    }

    IEnumerator SetRelaxation(bool state, float wait)
    {
        yield return new WaitForSeconds(wait);
        isRelaxed = state;
    }

    IEnumerator RelaxCooldown()
    {
        yield return new WaitForSeconds(5.0f);
        startRelaxation = true;
    }

    private void SetHeartRate()
    {
        switch (levelOfFrightness)
        {
            case emotionLevels.Normal: heartRate = 3; break;
            case emotionLevels.Frightened: heartRate = 2; break;
            case emotionLevels.Terrified: heartRate = 1; break;
            case emotionLevels.Insanity: heartRate = 0.5f; break;
        }
    }

    IEnumerator SetHeartBeat()
    {
        // heartRate is read when the wait starts, so a new level changes the interval from the
        // next beat: 3, 2, 1 or 0.5 seconds.
        yield return new WaitForSeconds(heartRate);
        HeartBeat();
    }

    void HeartBeat()
    {
        // Silent at Normal; otherwise the volume follows shakeMagnitude, with a floor of 0.05.
        if(levelOfFrightness != emotionLevels.Normal)
            audio.PlayOneShot(sound, Mathf.Max(0.05f, shakeMagnitude));
        
        // Call next heartbeat.
        StartCoroutine(SetHeartBeat());
    }

    void CalculateFrightLevel()
    {
        shakeDeltaTime = Time.deltaTime;

        if (shakeMagnitude < shakeClimaxPoint) { shakeMagnitude += shakeDeltaTime * shakeFrequency; SetLevelOfFrightness(); }

        // && binds tighter than ||, so this passes whenever Mouse X is zero, or when Mouse Y is
        // zero before relaxation has started. Each frame that passes starts another SetRelaxation
        // coroutine.
        if (Input.GetAxis("Mouse X") == 0f || Input.GetAxis("Mouse Y") == 0f && !startRelaxation)
        {
            viewHasChanged = false;
            StartCoroutine(SetRelaxation(true, 1.5f));

            if (!startRelaxation) { StartCoroutine(RelaxCooldown()); }
        }
    }

    void SetLevelOfFrightness()
    {
        // A magnitude above 0.10 and below 0.25 matches no branch and keeps the previous level.
        // For example, 0.6 gives Terrified and 0.8 gives Insanity.
        if (shakeMagnitude <= shakeSafePointNormal) { levelOfFrightness = emotionLevels.Normal; }
        else if (shakeMagnitude >= shakeSafePointFrightened && shakeMagnitude <= shakeSafePointTerrified) { levelOfFrightness = emotionLevels.Frightened; }
        else if (shakeMagnitude >= shakeSafePointTerrified && shakeMagnitude <= shakeSafePointInsanity) { levelOfFrightness = emotionLevels.Terrified; }
        else if (shakeMagnitude >= shakeSafePointInsanity) { levelOfFrightness = emotionLevels.Insanity; }

        SetHeartRate();
    }
}
