/*
 * Spins this object about its Z axis by rotationSpeed squared times frame time while A or D is
 * held. A takes priority when both keys are held.
 */
using UnityEngine;

public class crossRotate : MonoBehaviour
{
    public int rotationSpeed;
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            gameObject.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime * rotationSpeed);
        }
        else
        {
            if (Input.GetKey(KeyCode.D))
            {
                gameObject.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime * rotationSpeed);
            }
        }
    }
}
