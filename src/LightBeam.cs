/*
 * Turns the beam to the camera's heading each frame with its x angle fixed at 90 degrees, or at
 * the camera's pitch plus 90 when rotateAroundX is set, and can fade it by distance.
 */
using UnityEngine;

public class LightBeam : MonoBehaviour
{
    private GameObject player;
    public float dist;
    public bool fadingLightBeams;
    public bool rotateAroundX;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    
    void Update()
    {
        // View direction rotation.
        transform.rotation = Camera.main.transform.rotation; // View direction rotation.

        Vector3 rot = transform.rotation.eulerAngles;

        // Create world aligned rays fix.
        if (!rotateAroundX) { rot.x = 90f; }
        else { rot.x = transform.rotation.eulerAngles.x + 90f; }
        transform.rotation = Quaternion.Euler(rot);

        if (fadingLightBeams)
        {
            dist = Vector3.Distance(transform.position, Camera.main.transform.position);

            if (dist < 1.0f) { dist = 1.0f; }

            var color = renderer.material.GetColor("_TintColor");

            // Alpha is distance divided by 5, with distance floored at 1: 0.2 up close and 1 at 5
            // units.
            color.a = dist / 5;

            renderer.material.SetColor("_TintColor", color);
        }
    }
}
