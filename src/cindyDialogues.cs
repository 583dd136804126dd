/*
 * Picks the boss's line of dialogue each frame from a shared static step number, which the
 * player's attack code raises by one after every landed hit. Health thresholds and wraparound
 * rules keep the step inside a repeating range. Pressing X gives the turn to the boss's attack and
 * hides this dialogue object.
 */
using UnityEngine;
using TMPro;

public class cindyDialogues : MonoBehaviour
{
    public TMP_Text dialoguetxt;
    public static int dialogID;
    public GameObject boss;
    public bool phase2Triggered;

    private void Start()
    {
        dialogID = 1;
        phase2Triggered = false;
    }

    private void Update()
    {
        if (cindy.health > 1500f && dialogID == 9)
        {
            dialogID = 5;
        }
        // The flag makes the jump to step 10 happen once; without it, every frame at or below 1500
        // health would pin the step back to 10.
        if (cindy.health <= 1500f && !phase2Triggered)
        {
            dialogID = 10;
            phase2Triggered = true;
            dialoguetxt.text = "You think you can defeat me?";
        }
        // In the second phase steps 12 to 16 repeat the same way. The wrap is checked before any
        // text is chosen, so step 17 is never shown.
        if (dialogID == 17)
        {
            dialogID = 12;
        }
        if (dialogID == 1)
        {
            dialoguetxt.text = "Fascinating. When was the last time someone managed to land a hit on me?";
        }
        if (dialogID == 2)
        {
            dialoguetxt.text = "Whenever any invader tried to attack me, they failed and chickened out.";
        }
        if (dialogID == 3)
        {
            dialoguetxt.text = "But you're different! You seem like a worhty opponent.";
        }
        if (dialogID == 4)
        {
            dialoguetxt.text = "This is getting fun! Don't you think?";
        }
        if (dialogID == 5)
        {
            dialoguetxt.text = "KEEP GOING!";
        }
        if (dialogID == 6)
        {
            dialoguetxt.text = "IS THAT ALL YOU GOT?";
        }
        if (dialogID == 7)
        {
            dialoguetxt.text = "YOU'RE TRYING SO HARD";
        }
        if (dialogID == 8)
        {
            dialoguetxt.text = "YOU'RE NOT GOING ANY FURTHER WITH YOUR WEAK ASS!";
        }
        if (dialogID == 10)
        {
            dialoguetxt.text = "You really think you can defeat me? Don't be ridiculous.";
        }
        if (dialogID == 11)
        {
            dialoguetxt.text = "How naive you must be to believe in yourself this much?";
        }
        if (dialogID == 12)
        {
            dialoguetxt.text = "You're gonna regret this!";
        }
        if (dialogID == 13)
        {
            dialoguetxt.text = "I'LL CUT YOU INTO PIECES!";
        }
        if (dialogID == 14)
        {
            dialoguetxt.text = "CAN'T YOU JUST ADMIT DEFEAT?";
        }
        if (dialogID == 15)
        {
            dialoguetxt.text = "GIVE UP!";
        }
        if (dialogID == 16)
        {
            dialoguetxt.text = "YOUR SOUL IS GONNA CRY FOR MERCY!";
        }
        // Deactivating this object stops Update until the attack code reactivates the dialogue box
        // after its next landed hit.
        if (Input.GetKeyDown(KeyCode.X))
        {
            boss.GetComponent<cindy>().EnemyAttack();
            gameObject.SetActive(false);
        }
    }
}
