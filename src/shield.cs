/*
 * Puts the name of the last collider to enter its trigger in a static field; any exit clears it.
 */
using UnityEngine;

public class shield : MonoBehaviour
{
    public static string targetedPad;
    void Start()
    {

    }
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
       targetedPad = other.gameObject.name;
    }
    void OnTriggerExit2D(Collider2D other)
    {
        targetedPad = "";
    }
}
