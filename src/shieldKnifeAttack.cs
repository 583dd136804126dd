/*
 * Launches four knives in turn, 0.1 s apart, then restarts the sequence until cindy.stopKnives is
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class shieldKnifeAttack : MonoBehaviour
{
    public GameObject knife1;
    public GameObject knife2;
    public GameObject knife3;
    public GameObject knife4;
    void Start()
    {

    }
    void Update()
    {

    }
    public void attack(){
        StartCoroutine(attacking());
    }
    IEnumerator attacking(){
    if(cindy.stopKnives == false){
    knife1.SetActive(true);
    knife1.GetComponent<knife2>().beginAttack();
    yield return new WaitForSeconds(0.1f);
    knife2.SetActive(true);
    knife2.GetComponent<knife2>().beginAttack();
    yield return new WaitForSeconds(0.1f);
    knife3.SetActive(true);
    knife3.GetComponent<knife2>().beginAttack();
    yield return new WaitForSeconds(0.1f);
    knife4.SetActive(true);
    knife4.GetComponent<knife2>().beginAttack();
    yield return new WaitForSeconds(0.1f);
    // Each round starts a fresh coroutine instead of looping, so the stop flag is checked once
    // every 0.4 s round; calling attack() again starts a second chain running alongside.
    StartCoroutine(attacking());
    }
    }
}
