/*
 * Lets the player pick one of two battle actions with Up/Down and confirm it with X. Input is
 * ignored while settings.paused is set or canPress is false. selected and canPress are static so
 * that cindy can reset the choice to 0 and unlock input after each enemy turn. Choosing 0 starts
 * the hit phase, and its attack() coroutine sets attackingEnemy.canRotate and canAttack 1.5
 * seconds later. Choosing 1 hands control to healing through its static fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class actionSelection : MonoBehaviour
{
    public static int selected;
    
    public Animator fightButtonAnim;
    public Animator healButtonAnim;
    public Animator fadeAnim;
    public Animator cameraAnim;
    public Animator fxAnim;
    public Animator hpBar;
    public Animator enemyHpBar;
    public Animator cardSpinning;

    public AudioSource select;
    public AudioSource choose;

    public GameObject fight;
    public GameObject heal;
    public GameObject effect;
    public GameObject actionSelectionGroup;
    public GameObject attacking;

    public static bool canPress;
    public static bool canAttack;

    public TMP_Text keyInstruction;
   
    // Start is called before the first frame update
    void Start()
    {
        // selected is set before nextButton so the first button is highlighted at once. Input then
        // stays locked for one second, until canpress() runs out.
        selected = 0;
        nextButton();
        canPress = false;
        StartCoroutine(canpress());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow) && canPress && !settings.paused)
        {
            selected++;
            nextButton();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && canPress && !settings.paused)
        {
            selected--;
            nextButton();
        }
        // Wrapping happens after both key checks, so nextButton may see 2 or -1. Down at 1 gives
        // 2, which is drawn as the first button and stored back as 0 here. Up at 0 gives -1, which
        // is drawn and stored as 1.
        if (selected > 1)
        {
            selected = 0;
        }
        if (selected < 0)
        {
            selected = 1;
        }

        if (Input.GetKeyDown(KeyCode.X) && canPress && !settings.paused)
        {
            fxAnim.SetTrigger("pressed");
            choose.Play();
            
            // canPress goes false before the action starts, so an X in a later frame cannot start
            // it again. cindy sets it back once the enemy's attack ends.
            canPress = false;
            actionSelectionGroup.SetActive(false);
            if (selected == 0)
            {
                settings.canPause = false;
                StartCoroutine(attack());
                cameraAnim.SetTrigger("toAction");
                fadeAnim.SetTrigger("fadeIn");
                fightButtonAnim.ResetTrigger("select");
                fightButtonAnim.ResetTrigger("deselect");
                hpBar.SetTrigger("out");
                enemyHpBar.SetTrigger("out");
                attacking.SetActive(true);
                keyInstruction.text = "X - HIT";
                effect.transform.position = fight.transform.position;
                
                
            }
            if (selected == 1)
            {
                settings.canPause = false;
                fadeAnim.SetTrigger("fadeInFull");
                healButtonAnim.ResetTrigger("select");
                healButtonAnim.ResetTrigger("deselect");
                cardSpinning.SetTrigger("in");
                enemyHpBar.SetTrigger("out");
                keyInstruction.text = "X - PICK";

                healing.canPick = true;
                healing.startcooldown = 1f;
                
                effect.transform.position = heal.transform.position;
            }

        }

    }

    public void nextButton()
    {
        select.Play();
        // All four triggers are cleared first, so a trigger left unconsumed by a quick earlier
        // press cannot fire after the new one.
        fightButtonAnim.ResetTrigger("select");
        fightButtonAnim.ResetTrigger("deselect");
        healButtonAnim.ResetTrigger("select");
        healButtonAnim.ResetTrigger("deselect");
        // The check also accepts 2 and -1 because Update calls this before it wraps selected back
        // into 0..1.
        if (selected == 0 || selected == 2)
        {
            fightButtonAnim.SetTrigger("select");
            healButtonAnim.SetTrigger("deselect");
            
        }
        if (selected == 1 || selected == -1)
        {
            fightButtonAnim.SetTrigger("deselect");
            healButtonAnim.SetTrigger("select");
            
        }
    }

    /// <summary>
    /// Waits 1.5 seconds after the choice, while the camera and fade triggers set in Update play,
    /// before the hit phase may begin.
    /// </summary>
    IEnumerator attack()
    {
        yield return new WaitForSeconds(1.5f);

        attackingEnemy.canRotate = true;
        canAttack = true;

        StopCoroutine(attack());
    }
    IEnumerator canpress()
    {
        yield return new WaitForSeconds(1f);
        canPress = true;

        StopCoroutine(canpress());
    }
}
