/*
 * Plays a repeating lightning storm. Start arms the first storm after a random wait. Update then
 * picks a delay and a clap count and starts ThunderCreate, which waits, moves this object, plays a
 * random thunder clip and refreshes the projector list before calling ThunderOneShot.
 * ThunderOneShot flips the camera background, projectors and directional light once per clap and
 * re-invokes itself until the count reaches zero. It then restores the dark state and starts
 * another wait that sets canCastThunder again.
 */
using System.Collections;
using UnityEngine;

public class EnvironmentThunder : MonoBehaviour
{
    public Color color1;
    public Color color2;
    public Color normalColor;
    public Color currentColor;
    public bool canCastThunder;
    public bool clap;
    public int clapsOfThunder;
    public int totalClaps;
    public float duration = 0.5f;
    public int randomDelay;
    public AudioClip[] sound;

    // Resources.
    public GameObject[] lightProjectors;
    public GameObject directionalLight;

    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        StartCoroutine(FindLightProjectors());
        // Integer Random.Range excludes the upper bound, so the first storm is armed after 10 to
        // 24 seconds.
        StartCoroutine(ThunderRandomDelay(Random.Range(10, 25)));

        // Set sound array.
        sound = new AudioClip[] {  Camera.main.GetComponent<Init>().sound[5],  
                                   Camera.main.GetComponent<Init>().sound[6] 
                                 };  

        // Set color values.
        color1 = new Color(0.9f, 0.9f, 0.9f, 0.65f); // Grey
        color2 = new Color(0f, 0f, 0f, 0.0f);
        normalColor = new Color(0f, 0f, 0f, 0.0f);
    }
    
    void Update()
    {
        if (canCastThunder)
        {
            canCastThunder = false;
            // randomDelay is waited twice: ThunderCreate waits it before the first flash, and the
            // end of the burst waits it again before re-arming. For example, 12 gives 12 seconds
            // before flashing and 12 seconds after the burst.
            randomDelay = Random.Range(10, 20);
            // Six to eleven claps; each clap is one ThunderOneShot call that flips the colours
            // once.
            clapsOfThunder = Random.Range(6, 12);
            totalClaps = clapsOfThunder;
            StartCoroutine(ThunderCreate());
        }
    }
    
    IEnumerator ThunderCreate()
    {
        yield return new WaitForSeconds(randomDelay);
        Camera.main.clearFlags = CameraClearFlags.SolidColor;
        currentColor = color1;

        // Set random position.
        transform.position = new Vector3(Random.Range(-20, 20), Random.Range(5, 15), Random.Range(-30, 5));

        // Play random audio clip.
        audio.PlayOneShot(sound[Random.Range(0, sound.Length)]);

        // Find light projectors (again, as they are recreated on scene change).
        lightProjectors = GameObject.FindGameObjectsWithTag("light_projector");

        // Work function.
        ThunderOneShot();
    }

    void ThunderOneShot()
    {
        if (clapsOfThunder > 0)
        {
            clapsOfThunder--;
            clap = true;
            duration = Random.Range(0.1f, 0.2f);

            // clap is cleared inside whichever branch runs, so each call makes exactly one flip.
            // Starting from color1, six claps give color2, color1, color2, color1, color2, color1,
            // and the seventh call takes the end branch.
            if (currentColor == color1 && clap == true)
            {
                currentColor = Camera.main.backgroundColor = color2;
                
                // Get rid of annoying, weird and confusing shadows.
                clap = false;
                foreach (GameObject projector in lightProjectors)
                    projector.GetComponent<Projector>().enabled = false;

                directionalLight.light.intensity = 0.45f; // Lower light, perfect for thunder.
            }

            if (currentColor == color2 && clap == true)
            {
                currentColor = Camera.main.backgroundColor = color1;

                // Let there be shadows.
                clap = false;
                foreach (GameObject projector in lightProjectors)
                    projector.GetComponent<Projector>().enabled = true;

                directionalLight.light.intensity = 0.85f; // Reset light intensity.
            }
            
            // The delay is the 0.1 to 0.2 second duration picked above, so six claps take roughly
            // 0.6 to 1.2 seconds.
            Invoke("ThunderOneShot", duration);
        }

        else
        {   // Out of ammo.
            // normalColor and color2 are both transparent black, so the burst ends like a dark
            // flip, with projectors off and the light dimmed.
            currentColor = Camera.main.backgroundColor = normalColor;

            foreach (GameObject projector in lightProjectors)
                projector.GetComponent<Projector>().enabled = false;

            directionalLight.light.intensity = 0.45f;

            // Give some time before next thunder.
            StartCoroutine(ThunderRandomDelay(randomDelay));
        }
    }
    
    IEnumerator ThunderRandomDelay(float delay)
    {     
        // Wait for scripted event.
        yield return new WaitForSeconds(delay);
        canCastThunder = true;
    }
    
    IEnumerator FindLightProjectors()
    {   // Wait 1 second so the objects are instanciated.
        yield return new WaitForSeconds(1f);
        lightProjectors = GameObject.FindGameObjectsWithTag("light_projector");
        directionalLight = GameObject.Find("Directional light");
    }
}
