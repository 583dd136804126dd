/*
 * Runs one slash: picks an angle, waits 0.8 s, shows the attack with a sound and a circle-UI
 * shake, enables its trigger for 0.1 s, and hides the attack 0.2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slashes : MonoBehaviour
{
    public int rngRotation;
    public int slashType;
    public GameObject attack;
    public GameObject trigger;
    public GameObject ready;
    public GameObject heart;
    public AudioSource sound;
    public Animator circleUI;
    void Start()
    {

    }
    void Update()
    {
        // The object named slash.1 switches to following the heart's rotation once cindy.phase2 is
        // set; nothing here switches it back.
        if(this.gameObject.name == "slash.1" & cindy.phase2){
            slashType = 1;
        }
    }
    public void slash(){
         //ROTATION
        if(slashType == 0){
           // Integer Random.Range leaves out the upper bound, giving -350 to 359; Rotate adds this
           // to the current angle, so rotations build up across slashes.
           rngRotation = Random.Range(-350,360);
           this.gameObject.transform.Rotate(0f, 0f, rngRotation);
        }
        if(slashType == 1){
            this.gameObject.transform.rotation = heart.transform.rotation;
        }
        StartCoroutine(slashing()); 
    }
    IEnumerator slashing(){
            yield return new WaitForSeconds(0.8f);
            ready.SetActive(false);
            attack.SetActive(true);
            trigger.SetActive(true);
            sound.Play();
            circleUI.SetTrigger("shake");
            yield return new WaitForSeconds(0.1f);
            trigger.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            attack.SetActive(false);
            StopCoroutine(slashing());
    }
}
