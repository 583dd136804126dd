/*
 * Spins the pentagram and hitArea objects in opposite directions once the static canRotate is set,
 * which actionSelection does 1.5 seconds after the fight action is chosen. Start picks the
 * direction at random.
 */
using UnityEngine;

public class attackingEnemy : MonoBehaviour
{
    public GameObject pentagram;
    public GameObject hitArea;

    public static string direction;
    public int dirRNG;

    public float pentagramSpeed;
    public static float hitAreaSpeed;

    public static bool canRotate;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes its upper bound, so dirRNG is 1 or 2 and each direction
        // has even odds.
        dirRNG = Random.Range(1, 3);

        if (dirRNG == 1)
        {
            direction = "left";
        }
        else if (dirRNG == 2) 
        {
            direction = "right";
        }

        hitAreaSpeed = 9f;
    }

    // Update is called once per frame
    void Update()
    {
        // Each speed is squared per second. hitAreaSpeed 9 gives pentagramSpeed 6, so hitArea
        // turns 81 degrees per second and pentagram 36.
        pentagramSpeed = hitAreaSpeed/ 1.5f;
        if (canRotate)
        {
            if (direction == "left")
            {
                pentagram.transform.Rotate(0f, 0f, pentagramSpeed * Time.deltaTime * pentagramSpeed);
                hitArea.transform.Rotate(0f, 0f, -hitAreaSpeed * Time.deltaTime * hitAreaSpeed);
            }
            if (direction == "right")
            {
                pentagram.transform.Rotate(0f, 0f, -pentagramSpeed * Time.deltaTime * pentagramSpeed);
                hitArea.transform.Rotate(0f, 0f, hitAreaSpeed * Time.deltaTime * hitAreaSpeed);
            }
        }
        
    }
}
