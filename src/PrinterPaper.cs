using UnityEngine;

/// <summary>
/// Slides a sheet out of a printer toward x = maxMovement and bends it toward a random rotation.
/// </summary>
public class PrinterPaper : MonoBehaviour
{
    public Vector3 startingPosition;
    public float maxMovement;
    public float printSpeed;
    private Quaternion target;

    // Use this for initialization
    void Start()
    {
        transform.Rotate(new Vector3(-90f, -180f, 0f));

        startingPosition = gameObject.transform.position;

        // Define bounds for moving object.
        maxMovement = -0.194f;

        // Define speed at which object moves.
        printSpeed = 0.1f;

        // Generate a random bend position on the paper.
        target = Quaternion.Euler(292f, Random.Range(79f, 80f), Random.Range(273.5f, 275f));
    }

    // Update is called once per frame
    void Update()
    {
        // Movement stops once x reaches maxMovement; a sheet that starts at or below it never
        // moves.
        if (transform.position.x > maxMovement)
        {
            // Lerping from the current position by a fraction eases the motion: at speed 0.1 and
            // 60 fps each frame covers about 0.17% of the remaining gap, so x approaches the limit
            // slowly and may never pass it exactly.
            transform.position = Vector3.Lerp(transform.position, new Vector3(maxMovement, 1.535f, transform.position.z), Time.deltaTime * printSpeed);
            transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * printSpeed);
        }
    }
}
