/*
 * Plays the closing cutscene. After a door and wind intro, each X press raises DialogueID by one,
 * and Update maps that number every frame to a speaker name, a line and an art texture. Presses
 * are gated by a cooldown counted in frames. Step 23 shows the end card without art, and step 24
 * loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ending : MonoBehaviour
{
    public AudioSource spooky;
    public AudioSource wind;
    public AudioSource door;
    public AudioSource music;
    public TMP_Text name;
    public TMP_Text dialogue;
    public RawImage art;
    public GameObject dialogueObj;
    public GameObject artObj;
    /// <summary>
    /// The textures are chosen per step in Update and not in numeric order; some are used for more
    /// than one step.
    /// </summary>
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
    public Texture c12;
    public Texture c13;
    public Texture c14;
    public Texture c15;
    public Texture c16;
    public Texture c17;
    public bool canNext;
    /// <summary>
    /// Counts down by one per frame, not per second, so 50 lasts about 0.83 seconds at 60 fps.
    /// </summary>
    public float cooldown;
    public int DialogueID;
    void Start()
    {
        StartCoroutine(cutsceneStart());
        name.text = "";
        dialogue.text = "";
        canNext = false;
        DialogueID = 0;
        // The large cooldown blocks presses until cutsceneStart lowers it to 50 about four seconds
        // in. Step 0 matches no branch in Update, so the text stays empty until then.
        cooldown = 9999;
        dialogueObj.SetActive(false);
        artObj.SetActive(false);
    }
    IEnumerator cutsceneStart()
    {
        yield return new WaitForSeconds(1f);
        door.Play();
        wind.Play();
        yield return new WaitForSeconds(3f);
        DialogueID = 1;
        cooldown = 50;
        dialogueObj.SetActive(true);
        artObj.SetActive(true);
    }
    /// <summary>
    /// The 0.01 second delay lets the hidden panels come back a moment after a press. Art returns
    /// only for steps below 23.
    /// </summary>
    IEnumerator ResetDialogue()
    {
        yield return new WaitForSeconds(0.01f);
        dialogueObj.SetActive(true);
        artObj.SetActive(DialogueID < 23);
        StopCoroutine(ResetDialogue());
    }
    void Update()
    {
        if (cooldown > 0)
        {
            cooldown = cooldown-1;
        }

        if (cooldown <= 0)
        {
            canNext = true;
        }

        // Both panels are hidden, and ResetDialogue shows them again one step later so the next
        // line appears fresh. The art stays hidden from the end card on.
        if (Input.GetKeyDown(KeyCode.X) && canNext == true)
        {
            canNext = false;
            cooldown = 50;
            DialogueID = DialogueID + 1;
            dialogueObj.SetActive(false);
            StartCoroutine(ResetDialogue());
            // Each step is reached only once, so each of these sounds starts once.
            if (DialogueID == 8)
            {
                spooky.Play();
            }
            if (DialogueID == 17)
            {
                music.Play();
            }
            artObj.SetActive(false);
        }
        // Steps that set no name keep the previous speaker. For example, steps 6 and 7 still show
        // the name set at step 5.
        if (DialogueID == 1)
        {
            name.text = "LUCIFER";
            dialogue.text = "Welcome, Chase.";
            art.texture = c1;
        }
        if (DialogueID == 2)
        {
            name.text = "CHASE";
            dialogue.text = "I-It's a pleasure to meet you, M-Mr. Lucifer.";
            art.texture = c12;
        }
        if (DialogueID == 3)
        {
            name.text = "LUCIFER";
            dialogue.text = "It's alright. Just call me Lucifer.";
            art.texture = c2;
        }
        if (DialogueID == 4)
        {
            name.text = "CHASE";
            dialogue.text = "...";
            art.texture = c16;
        }
        if (DialogueID == 5)
        {
            name.text = "LUCIFER";
            dialogue.text = "You're probably wondering how you ended up here, alive in your own body.";
            art.texture = c6;
        }
        if (DialogueID == 6)
        {
            dialogue.text = "The truth is..";
            art.texture = c7;
        }
        if (DialogueID == 7)
        {
            dialogue.text = "..I was the one who dragged you here.";
            art.texture = c8;
        }
        if (DialogueID == 8)
        {
            name.text = "CHASE";
            dialogue.text = "?!";
            art.texture = c13;
        }
        if (DialogueID == 9)
        {
            name.text = "LUCIFER";
            dialogue.text = "Before you say anything, I've actually done you a favour. You were supposed to die later today anyway.";
            art.texture = c7;
        }
        if (DialogueID == 10)
        {
            name.text = "CHASE";
            dialogue.text = "I don't understand..";
            art.texture = c14;
        }
        if (DialogueID == 11)
        {
            dialogue.text = "Why didn't you just let me die then? What's the difference?";
            art.texture = c15;
        }
        if (DialogueID == 12)
        {
            name.text = "LUCIFER";
            dialogue.text = "I wanted to see a real human, in a physical form.";
            art.texture = c3;
        }
        if (DialogueID == 13)
        {
            dialogue.text = "By the way, that thing you ate really helped you out, didn't it?";
            art.texture = c4;
        }
        if (DialogueID == 14)
        {
            dialogue.text = "That was my experiment.";
            art.texture = c5;
        }
        if (DialogueID == 15)
        {
            dialogue.text = "I had all that planned out for you.";
            art.texture = c4;
        }
        if (DialogueID == 16)
        {
            name.text = "CHASE";
            dialogue.text = "...";
            art.texture = c16;
        }
        if (DialogueID == 17)
        {
            name.text = "LUCIFER";
            dialogue.text = "Since there's no way I could bring you back to the human world, how about starting a new life here?";
            art.texture = c5;
        }
        if (DialogueID == 18)
        {
            dialogue.text = "You'll be by my side, protected by the Corps.";
            art.texture = c3;
        }
        if (DialogueID == 19)
        {
            dialogue.text = "You've already made some friends, too.";
            art.texture = c9;
        }
        if (DialogueID == 20)
        {
            name.text = "";
            dialogue.text = "";
            art.texture = c10;
        }
        if (DialogueID == 21)
        {
            name.text = "CHASE";
            dialogue.text = "Well, what other choice do I have, right?";
            art.texture = c11;
        }
        if (DialogueID == 22)
        {
            dialogue.text = "(This kind of life doesn't seem so bad.)";
            art.texture = c17;
        }
        // The end card keeps the last texture but hides the art panel every frame, and
        // ResetDialogue also leaves it hidden from this step on.
        if (DialogueID == 23)
        {
            name.text = "HELLSPIN - THE END";
            dialogue.text = "I hope you had lots of hellish fun, thanks for playing!";
            artObj.SetActive(false);
        }
        // The press on the end card leads to this step, so it is the last stop before the menu.
        if (DialogueID == 24)
        {
            SceneManager.LoadScene("menu");
        }
      
    }
}
