/*
 * Turns the controller and the circle in opposite directions while an arrow key is held, with the
 * circle at half the controller's rate. Right takes priority over Left. Holding X adds 1.5 degrees
 * per frame to both.
 */
using UnityEngine;

public class defense1 : MonoBehaviour
{
    public GameObject controller;
    public GameObject circle;
    public int rotationSpeed;
    public float sprintAdd;
    void Start()
    {
        
    }

    void Update()
    {

        if (Input.GetKey(KeyCode.RightArrow))
        {
            // With rotationSpeed 10 at 60 fps, the controller turns about 100 × 0.0167 ≈ 1.67
            // degrees a frame and the circle about 0.83.
            controller.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime * rotationSpeed + sprintAdd);
            circle.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime * (rotationSpeed / 2f) - sprintAdd);
        }
        else
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                controller.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime * rotationSpeed - sprintAdd);
                circle.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime * (rotationSpeed / 2f) + sprintAdd);
            }
        }
        // sprintAdd is set after the rotation, so pressing or releasing X takes effect on the next
        // frame.
        if (Input.GetKey(KeyCode.X))
        {
            sprintAdd = 1.5f;
        }
        else
        {
            sprintAdd = 0f;
        }
    }
}
