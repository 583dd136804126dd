/*
 * Plays the scripted dialogue scene that follows the fight, then loads the ending scene.
 * cutscene() opens the box after 4 seconds at entry 1. Each X press, allowed once the
 * frame-counted cooldown runs out, advances dialogID and hides the box, and ResetDialogue then
 * shows it again. One-off effects such as music and newly shown characters start at the press. The
 * name, line and portrait textures are rewritten from dialogID on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class afterFight : MonoBehaviour
{
    public GameObject box;
    public GameObject attack;
    public GameObject cindy;
    public GameObject mindy;
    public TMP_Text name;
    public TMP_Text dialogue;

    public int dialogID;
    public bool canNext;
    public float cooldown;

    public AudioSource music;
    public AudioSource music2;
    public AudioSource djStop;

    //Cindy texture
    public Texture c1;
    public Texture c2;
    public Texture c3;
    public Texture c4;
    public Texture c5;
    public Texture c6;
    public Texture c7;

    //Mindy texture
    public Texture m1;
    public Texture m2;
    public Texture m3;
    public Texture m4;
    public Texture m5;
    public Texture m6;
    public Texture m7;
    
    public RawImage cindyImage;
    public RawImage mindyImage;

    // Start is called before the first frame update
    void Start()
    {
        // 9999 only serves as a lock: X stays blocked until cutscene() lowers cooldown to 50 when
        // the box opens.
        cooldown = 9999f;
        dialogID = 0;
        canNext = false;
        StartCoroutine(cutscene());
    }

    IEnumerator cutscene()
    {
        // dialogID stays 0 for these 4 seconds, and no block in Update matches 0, so the text
        // fields are left untouched until then.
        yield return new WaitForSeconds(4f);
        box.SetActive(true);
        dialogID = 1;

        cooldown = 50f;
    }

    IEnumerator ResetDialogue()
    {
        yield return new WaitForSeconds(0.01f); //Time to make it not overlap over the next one
        box.SetActive(true);
        StopCoroutine(ResetDialogue());
    }

    // Update is called once per frame
    void Update()
    {

        // cooldown counts Update calls, not seconds. 50 means 50 frames before X works again,
        // which is under a second at 60 frames per second.
        if (cooldown > 0f)
        {
            cooldown--;
        }
        if (cooldown <= 0f)
        {
            canNext = true;
        }
        if (Input.GetKeyDown(KeyCode.X) && canNext)
        {
            // canNext is cleared at once, so the next press has to wait for the fresh 50-frame
            // cooldown.
            canNext= false;
            cooldown = 50f;
            dialogID++;
            box.SetActive(false);
            StartCoroutine(ResetDialogue());

            // These checks use the new dialogID, so each effect runs once, on the press that
            // reaches its entry. Entry 2 starts music and shows the attack and cindy objects.
            if (dialogID == 2)
            {
                music.Play();
                attack.SetActive(true);
                cindy.SetActive(true);
            }
            // Entry 6 stops music and plays djStop, and music2 takes over at entry 8.
            if (dialogID == 6)
            {
                music.Stop();
                djStop.Play();
            }
            if (dialogID == 7)
            {
                mindy.SetActive(true);
            }
            if (dialogID == 8)
            {
                music2.Play();
            }
        }

        // Each entry assigns only what changes, so any field it leaves out keeps the previous
        // entry's value. For example, entry 2 sets just the line and keeps the name and texture
        // set at entry 1.
        if (dialogID == 1)
        {
            name.text = "CINDY";
            dialogue.text = "YOU FOOL.";
            cindyImage.texture = c7;
        }
        if (dialogID == 2)
        {
            dialogue.text = "THIS IS IT.";
        }
        if (dialogID == 3)
        {
            dialogue.text = "I WAS HOLDING BACK SO I COULD PREPARE FOR THIS ATTACK.";
        }
        if (dialogID == 4)
        {
            dialogue.text = "THERE EXISTS ABSOLUTELY NO SCENARIO WHERE YOU SURVIVE THIS.";
        }
        if (dialogID == 5)
        {
            dialogue.text = "I'M GONNA ASK YOU ONCE AGAIN, ANY LAST WORDS?";
        }
        if (dialogID == 6)
        {
            name.text = "MINDY";
            dialogue.text = "WAAAAAITTTTT!!!!";
            cindyImage.texture= c3;
        }
        if (dialogID == 7)
        {
            dialogue.text = "DON'T KILL HIM, SIS!!!";
            cindyImage.texture = c6;
            // Entry 7 is the first entry that assigns mindyImage, matching the mindy object
            // enabled on the same press.
            mindyImage.texture = m1;
        }
        if (dialogID == 8)
        {
            name.text = "CINDY";
            dialogue.text = "Mindy? WHAT THE HELL ARE YOU DOING HERE?!";
            mindyImage.texture = m4;
        }
        if (dialogID == 9)
        {
            dialogue.text = "WHY ARE YOU DEFENDING THIS LOSER?";
        }
        if (dialogID == 10)
        {
            name.text = "MINDY";
            dialogue.text = "I'M SOOO SORRY, CHASE!";
            cindyImage.texture = c4;
            mindyImage.texture = m3;
        }
        if (dialogID == 11)
        {
            dialogue.text = "I forgot to tell you that my big sister is a bit too passionate about her job..";
            mindyImage.texture = m2;
        }
        if (dialogID == 12)
        {
            name.text = "CINDY";
            dialogue.text = "You know him? What's going on?!";
            cindyImage.texture = c6;
            mindyImage.texture = m4;
        }
        if (dialogID == 13)
        {
            name.text = "MINDY";
            dialogue.text = "I sent him to you! He just wanted to talk with Lucifer.";
            cindyImage.texture = c4;
            mindyImage.texture = m1;
        }
        if (dialogID == 14)
        {
            dialogue.text = "He's a human but like he's alive or something!";
            cindyImage.texture = c3;
            mindyImage.texture = m2;
        }
        if (dialogID == 15)
        {
            name.text = "CINDY";
            dialogue.text = "So that's why he looks so weird to me..";
            cindyImage.texture = c2;
            mindyImage.texture = m4;
        }
        if (dialogID == 16)
        {
            dialogue.text = "Never seen one before in this state.. ";
            cindyImage.texture = c1;
            mindyImage.texture = m5;
        }
        if (dialogID == 17)
        {
            dialogue.text = "Now I'm more curious about what would happen if I actually sliced you into pieces..";
            mindyImage.texture = m4;
        }
        if (dialogID == 18)
        {
            name.text = "MINDY";
            dialogue.text = "CINDY!";
            cindyImage.texture = c3;
            mindyImage.texture = m6;
        }
        if (dialogID == 19)
        {
            name.text = "CINDY";
            dialogue.text = "Sorry. Just me being myself.";
            cindyImage.texture = c1;
        }
        if (dialogID == 20)
        {
            dialogue.text = "Anyway, come with me. You wanted to see Lucifer, right?";
            cindyImage.texture = c2;
            mindyImage.texture = m7;
        }
        // Going past 20 loads the ending scene. Any X press after that has no further effect here.
        if (dialogID == 21)
        {
            SceneManager.LoadScene("ending");
        }
    }
}
