/*
 * Runs the scene before the boss fight. cutsceneStart plays footsteps and a hit, then after 5
 * seconds starts music and opens the dialogue at entry 1. Each X press, once the frame-counted
 * cooldown runs out, advances DialogueID and plays that entry's one-off sound. It also hides the
 * box and art briefly until ResetDialogue shows them again. Update rewrites the name, line and art
 * texture from DialogueID every frame. Entry 18 closes the dialogue, shows bright and loads
 * bossfight 4 seconds later, and holding Space for 2 seconds loads it at once.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class beforeFight : MonoBehaviour
{
    public AudioSource walking;
    public AudioSource music;
    public AudioSource hit;
    public AudioSource sword;
    public AudioSource bamboo;
    public AudioSource gulp;
    public AudioSource spooky;
    public AudioSource powerUp;

    public TMP_Text name;
    public TMP_Text dialogue;

    public RawImage art;

    public GameObject dialogueObj;
    public GameObject artObj;

    public GameObject bright;

    public Texture c1;
    public Texture c2;
    public Texture c3;
    public Texture c4;
    public Texture c5;
    public Texture c6;
    public Texture c7;
    public Texture c8;
    public Texture c9;
    public Texture c10;
    public Texture c11;

    public bool canNext;
    public float cooldown;
    public int DialogueID;

    public float spaceTimer;
    void Start()
    {
        StartCoroutine(cutsceneStart());
        name.text = "";
        dialogue.text = "";
        canNext = false;
        DialogueID = 0;
        
        // 9999 frames keeps X blocked until cutsceneStart sets cooldown to 50 when the dialogue
        // opens.
        cooldown = 9999f;

        dialogueObj.SetActive(false);
        artObj.SetActive(false);
    }

    IEnumerator cutsceneStart()
    {
        yield return new WaitForSeconds(1f);
        walking.Play();
        yield return new WaitForSeconds(3.9f);
        hit.Play();
        // The waits add up to 1 + 3.9 + 0.1 = 5 seconds, so the hit sounds 0.1 seconds before the
        // dialogue appears.
        yield return new WaitForSeconds(0.1f);

        DialogueID = 1;
        cooldown = 50f;
        walking.Stop();
        music.Play();
        dialogueObj.SetActive(true);
        artObj.SetActive(true);

    }
    IEnumerator ResetDialogue()
    {
        yield return new WaitForSeconds(0.01f);
        dialogueObj.SetActive(true);
        artObj.SetActive(true);
        StopCoroutine(ResetDialogue());
    }

    IEnumerator nextScene()
    {
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("bossfight");
    }

    void Update()
    {
        // cooldown counts Update calls, so the 50 set on each press is 50 frames rather than a
        // fixed time.
        if (cooldown > 0f)
        {
            cooldown--;
        }
        if (cooldown <= 0f )
        {
            canNext = true;
        }

        // spaceTimer climbs while Space is held and drains at the same rate when it is released,
        // so holds add up. For example, holding 1.5 s, releasing for 0.5 s, then holding 1 s more
        // reaches 2.
        if (Input.GetKey(KeyCode.Space))
        {
            spaceTimer += 1f * Time.deltaTime;
        }
        else if (spaceTimer > 0f)
        {
            spaceTimer -= 1f * Time.deltaTime;
        }

        if (spaceTimer >= 2f)
        {
            SceneManager.LoadScene("bossfight");
        }

        if (Input.GetKeyDown(KeyCode.X) && canNext)
        {
            canNext = false;
            cooldown = 50f;
            DialogueID++;
            dialogueObj.SetActive(false);
            StartCoroutine(ResetDialogue());

            // Sounds start here at the press, using the new DialogueID, so each plays once instead
            // of every frame like the blocks below.
            if (DialogueID == 3 || DialogueID == 9) 
            {
                sword.Play();
            }
            if (DialogueID == 5)
            {
                bamboo.Play();
            }
            if (DialogueID == 15)
            {
                gulp.Play();
            }
            if (DialogueID == 2)
            {
                spooky.Play();
            }
            if (DialogueID == 8)
            {
                spooky.Play();
            }
            if (DialogueID == 17)
            {
                powerUp.Play();
            }

            // Art is hidden on every press except the one reaching entry 6, which uses the same
            // texture as entry 5, so the picture stays up across that step.
            if (DialogueID != 6)
            {
                artObj.SetActive(false);
            }
        }

        if (DialogueID == 1)
        {
            // Entry 1 shows only the art, with an empty name and line.
            name.text = "";
            dialogue.text = "";
            art.texture = c1;
        }

        if (DialogueID == 2)
        {           
            name.text = "CINDY";
            dialogue.text = "WHO DO YOU THINK YOU ARE, JUST WANDERING AROUND IN A PLACE LIKE THIS?";            
            art.texture = c2;
        }
        if (DialogueID == 3)
        {
            dialogue.text = "ANY LAST WORDS BEFORE I CUT YOUR HEAD OFF?";
            art.texture = c3;
        }
        if (DialogueID == 4)
        {
            name.text = "CHASE";
            dialogue.text = "I-I'm looking for the leader of Darkforce Corps!";
            art.texture = c6;
        }
        if (DialogueID == 5)
        {
            name.text = "CINDY";
            dialogue.text = "Huh? What do you want from me?";
            art.texture = c5;
        }
        if (DialogueID == 6)
        {
            dialogue.text = "And why do you look so weird?";
            art.texture = c5;
        }
        if (DialogueID == 7)
        {
            name.text = "CHASE";
            dialogue.text = "Well, I-";
            art.texture = c6;
        }
        if (DialogueID == 8)
        {
            name.text = "CINDY";
            dialogue.text = "ENOUGH! I DON'T CARE. LET'S MAKE A DEAL.";
            art.texture = c2;
        }
        if (DialogueID == 9)
        {
            dialogue.text = "We're gonna fight! If you win, I'll help you with whatever you came here for.";
            art.texture = c3;
        }
        if (DialogueID == 10)
        {
            dialogue.text = "But, if I win..";
            art.texture = c4;
        }
        if (DialogueID == 11)
        {
            dialogue.text = "..then your soul is mine.";
            art.texture = c3;
        }
        if (DialogueID == 12)
        {
            name.text = "CHASE";
            dialogue.text = "...";
            art.texture = c7;
        }
        if (DialogueID == 13)
        {
            dialogue.text = "(Well..)";
            art.texture = c8;
        }
        if (DialogueID == 14)
        {
            dialogue.text = "(It looks like I got no other choice..)";
            art.texture = c9;
        }
        if (DialogueID == 15)
        {
            dialogue.text = "*Gulp*";
            // Entry 15 hides the art on every frame, undoing ResetDialogue's re-enable 0.01
            // seconds after the press.
            artObj.SetActive(false);
        }
        if (DialogueID == 16)
        {
            // The art returns at entry 16 through ResetDialogue, because the block above no longer
            // runs.
            name.text = "";
            dialogue.text = "";
            art.texture = c10;
        }
        if (DialogueID == 17)
        {
            name.text = "CHASE";
            dialogue.text = "Deal.";
            art.texture = c11;
        }
        if (DialogueID == 18)
        {
            dialogueObj.SetActive(false);
            // Raising cooldown to 999 and clearing canNext hold off further presses, so DialogueID
            // stays at 18 ahead of the scene change.
            cooldown = 999f;
            canNext = false;
            music.Stop();
            bright.SetActive(true);
            StartCoroutine(nextScene());
        }
    }


}
