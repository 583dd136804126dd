/*
 * When a collider tagged hitArea enters this trigger, takes dmg from the shared player health and
 * plays the hurt bar, sound and shake feedback. For damageType 0 it also deactivates the trigger
 * object, so that one hit counts only once.
 */
using UnityEngine;

public class getDamaged : MonoBehaviour
{
    public GameObject trigger;
    public Animator bar;
    public Animator circleUI;
    public float dmg;
    public AudioSource hurt;
    public int damageType;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("hitArea") == true)
        {
            playerHealth.health = playerHealth.health - dmg;
            bar.SetTrigger("hurt");
            hurt.Play();
            circleUI.SetTrigger("shake");
            if (damageType == 0)
            {
                trigger.SetActive(false);
            }
        }
    }
}
