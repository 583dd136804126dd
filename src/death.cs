/*
 * Death screen. Three seconds in, the instructions appear and X starts working. Pressing X
 * brightens the screen, stops the ambience and loads the boss fight four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class death : MonoBehaviour
{
    public bool canDo;
    public GameObject instructions;
    public GameObject bright;
    public AudioSource amb;
    void Start()
    {
        canDo = false;
        StartCoroutine(canTryAgain());
    }

    void Update()
    {
        if (canDo == true)
        {
            if (Input.GetKeyDown(KeyCode.X))
            {
                StartCoroutine(startFight());
                bright.SetActive(true);
                // Clearing canDo straight away keeps more presses from starting more scene loads.
                canDo = false;
                amb.Stop();
            }
        }
    }
    IEnumerator canTryAgain()
    {
        yield return new WaitForSeconds(3f);
        instructions.SetActive(true);
        canDo = true;
    }
    IEnumerator startFight()
    {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("bossfight");
    }
}
