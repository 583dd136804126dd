/*
 * Runs the boss side of the fight. It owns the boss's static health, eases it and both sliders
 * down toward damageResult, and enters a harder phase 2 once health falls to 1500. EnemyAttack
 * advances turn and starts one of five attack patterns as two parallel coroutines. One coroutine
 * drives the pattern's objects, and attackingLenght returns the camera, shows the action menu and
 * unlocks actionSelection after 12 seconds. Difficulty values live in static fields of other
 * attack classes; they are set in Start and stepped up per attack or at phase 2.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class cindy : MonoBehaviour
{
    public static float health;
    public static float damageResult;

    public Slider healthBarSlider;
    public Slider healthBarSlider2;

    public GameObject healthBar;

    public GameObject slashAttack;
    public GameObject slashes;
    public GameObject selectAction;
    public GameObject heart;

    public GameObject knifeAttack;
    public GameObject knifeAttackShield;
    public GameObject heart2;

    public GameObject warning;
    public GameObject warningPos;
    public GameObject spawn;

    public GameObject circleGlowAttacking;
    public GameObject enemyHealthBar;
    public GameObject damageResults;

    public GameObject knife1;
    public GameObject knife2;
    public GameObject knife3;

    public GameObject knifeShield1;
    public GameObject knifeShield2;
    public GameObject knifeShield3;
    public GameObject knifeShield4;

    public GameObject knivesSpinningAttack;
    public GameObject knivesSpinningAttack2;

    public Animator cindyAnim;
    public Animator cameraAnim;
    public Animator fadeAnim;
    public Animator circleAnim;
    public Animator circleAnim2;
    public Animator circleAnim3;
    public Animator circleAnim4;
    public Animator circleAnim5;
    public Animator fightButtonAnim;
    public Animator hpBar;
    public Animator enemyHpBar;
    public Animator keyInstructionAnim;

    public AudioSource btnSelect;
    public AudioSource inform;

    public bool deal;

    public TMP_Text keyInstruction;

    public ParticleSystem particlesRed;

    public int attackType;

    public static bool stopKnives;
    public static bool phase2;

    public int rngDirectionShieldAttack;
    public int rngType;

    public int rng2;

    public float speedShieldAttack;

    public float shieldTimer;
    public float rngTime;

    public static int turn;

    //For debugging 
    public TMP_Text healthTxt;
    public TMP_Text healthTxt2;
    private void Awake()
    {

        // health is set in Awake rather than Start, so it is already 3000 before any Start in the
        // scene runs.
        health = 3000f;
        particlesRed.Stop();
    }

    // Start is called before the first frame update
    void Start()
    {
        rngTime = Random.Range(2, 5);
        stopKnives = true;
        phase2 = false;

        // These are the starting difficulty values for each pattern. EnemyAttack raises them per
        // attack, and phase 2 overrides them.
        slashAttacks.countdownValue = 0.55f;

        knifeAttacks.countOfKnives = 1;
        
        knife.speed = 0.75f;

        speedShieldAttack = 5f;

        knivesSpinning.rotationSpeed = 7f;

        turn = 1;
    }

    // Update is called once per frame
    void Update()
    {
        

        healthTxt.text = damageResult.ToString();
        healthTxt2.text = health.ToString();

        healthBarSlider.value = health;
        healthBarSlider2.value = health;



        // spawn turns at speedShieldAttack squared degrees per second, 25 at the start value of 5.
        // A direction of 0, before the first shield attack, leaves it still.
        if (rngDirectionShieldAttack == 1)
        {
            spawn.transform.Rotate(0f, 0f, speedShieldAttack * Time.deltaTime * speedShieldAttack);
        }
        if (rngDirectionShieldAttack == 2)
        {
            spawn.transform.Rotate(0f, 0f, -speedShieldAttack * Time.deltaTime * speedShieldAttack);
        }
        // The timer runs only while knives are active. At 0 it draws 2 to 4 seconds and reverses
        // the spin, so the shield pattern changes direction at random intervals.
        if (shieldTimer > 0f && stopKnives == false)
        {
            shieldTimer-= 1f * Time.deltaTime;
         
        }
        
        if (shieldTimer <= 0f )
        {         
            rngTime = Random.Range(2, 5);
            shieldTimer = rngTime;
            if (rngDirectionShieldAttack == 1)
            {
                rngDirectionShieldAttack = 2;
            }
            else if (rngDirectionShieldAttack == 2) 
            {
                rngDirectionShieldAttack = 1;
            }
        }

        warning.transform.position = warningPos.transform.position;

        // Damage attack

        // hp green bar
        if (healthBar.active == true && health != damageResult)
        {
            // health is eased toward damageResult instead of jumping. It drops 500 per second and
            // snaps to damageResult once it passes it, so going from 3000 to 2400 takes 1.2
            // seconds. A damageResult above health is taken at once.
            deal = true;  
        }
        if (deal == true)
        {
            if (health > damageResult)
            {
                health -= 500f * Time.deltaTime;
            }
            
            if (health < damageResult)
            {
                health = damageResult;
            }
        }
        // The snap makes the two values exactly equal, which ends the easing.
        if (health == damageResult)
        {
            deal = false;        
        }

        // attack types

        if (turn == 1)
        {
            // attackType is derived from turn on every frame, ready for the next EnemyAttack call.
            attackType = 1;
        }
        if (turn == 2)
        {
            attackType = 2;
        }
        if (turn == 3) 
        {
            attackType = 3;
        }
        if (turn == 4)
        {
            attackType = 4;
        }
        if (turn == 5)
        {
            attackType = 5;
        }
        if (turn > 5)
        {
            attackType = rngType;
        }

        // knife at turn 4
        if (turn == 4 && phase2 == false)
        {
            // This runs on every frame of turn 4 before phase 2, so a knife speed raised earlier is
            // reset to 0.75. Once phase 2 has begun, its own knife count and speed stand.
            knifeAttacks.countOfKnives = 2;
            knife.speed = 0.75f;
        }
       
        //phase2 attacks
        if (health <= 1500f && phase2 == false)
        {
            phase2 = true;
            speedShieldAttack = 9f;
            knife.speed = 0.75f;
            knifeAttacks.countOfKnives = 3;
            slashAttacks.countdownValue = 0.3f;
            knivesSpinning.rotationSpeed = 14f;
        }

    }
    
    public void EnemyAttack()
    {
        // Calls one to five play attack types 1 to 5 in order. For example, the first call moves
        // turn from 1 to 2 but reads the attackType of 1 set by the last Update. From the sixth
        // call on, the type is the rngType rolled in the previous call, which Random.Range(1, 6)
        // keeps within 1 to 5.
        turn++;
        rngType = Random.Range(1, 6);

        // This runs only after the fight action, which moved hpBar out and faded only partly in
        // actionSelection. The heal path had already faded fully and left hpBar in place.
        if (actionSelection.selected == 0)
        {
            hpBar.SetTrigger("in");
        }
        if (actionSelection.selected == 0)
        {
            fadeAnim.SetTrigger("fadeInFull");
        }
       
    
        inform.Play();
        keyInstructionAnim.SetTrigger("inform");

        if (attackType == 1)
        {        
            // The slash countdown shortens by 0.05 per slash attack while it is above 0.45, but
            // only before phase 2, which sets it to 0.3.
            if (phase2 == false && slashAttacks.countdownValue > 0.45f)
            {
                slashAttacks.countdownValue -= 0.05f;
            }

            cameraAnim.SetTrigger("toAction");

            slashAttack.SetActive(true);
            circleAnim.SetTrigger("start");
       
            keyInstruction.text = "LEFT/RIGHT - MOVE    X - MOVE FASTER";

            particlesRed.Play();

            StartCoroutine(attackingLenght());
            StartCoroutine(attackingSlash());
            
        }

        if (attackType == 2)
        {
            // Knife speed rises by 0.25 per knife attack while below 1.75, for example from 0.75
            // to 1.0 on the first. During turn 4 before phase 2, Update resets it to 0.75 every
            // frame.
            if (knife.speed < 1.75f)
            {
                knife.speed += 0.25f;
            }

            cameraAnim.SetTrigger("toAction");

            knifeAttack.SetActive(true);
            circleAnim2.SetTrigger("start");
            
            keyInstruction.text = "LEFT/RIGHT - MOVE    X - MOVE FASTER";

            particlesRed.Play();

            
            StartCoroutine(attackingLenght());
            StartCoroutine(attackingKnife());

            stopKnives = false;
        }

        if (attackType == 3)
        {
            // Shield spin speed grows by 1 per shield attack, capped at 9 before phase 2 and 10
            // after, where phase 2 itself sets it to 9.
            if (phase2 == false)
            {
                if (speedShieldAttack < 9f)
                {
                    speedShieldAttack++;
                }
            }
            else if (phase2 == true)
            {
                if (speedShieldAttack < 10f)
                {
                    speedShieldAttack++;
                }
            }
            cameraAnim.SetTrigger("toAction");

            knifeAttackShield.SetActive(true);
            circleAnim3.SetTrigger("start");


            keyInstruction.text = "LEFT/RIGHT - MOVE    X - MOVE FASTER";

            particlesRed.Play();


            StartCoroutine(attackingLenght());
            StartCoroutine(attackingKnifeShield());

            // The direction is drawn here as 1 or 2, and Update flips it each time shieldTimer
            // runs out.
            rngDirectionShieldAttack = Random.Range(1, 3);
        }

        if (attackType == 4)
        {
            // Both spinning patterns share the static rotationSpeed, so either one raises it by 1
            // up to 11 before phase 2. Phase 2 sets it to 14, and it no longer changes after that.
            if (phase2 == false && knivesSpinning.rotationSpeed < 11f)
            {
                knivesSpinning.rotationSpeed++;
            }

            cameraAnim.SetTrigger("toAction");

            knivesSpinningAttack.SetActive(true);
            circleAnim4.SetTrigger("start");

            keyInstruction.text = "LEFT/RIGHT - MOVE    X - MOVE FASTER";

            particlesRed.Play();

            StartCoroutine(attackingLenght());
            StartCoroutine(attackingKnivesSpinning());
        }

        if (attackType == 5)
        {
            if (phase2 == false && knivesSpinning.rotationSpeed < 11f)
            {
                knivesSpinning.rotationSpeed++;
            }

            cameraAnim.SetTrigger("toAction");

            knivesSpinningAttack2.SetActive(true);
            circleAnim5.SetTrigger("start");

            keyInstruction.text = "LEFT/RIGHT - MOVE    X - MOVE FASTER";

            particlesRed.Play();

            StartCoroutine(attackingLenght());
            StartCoroutine(attackingKnivesSpinning2());
        }
        
    }

    /// <summary>
    /// Timed from the call, slashes are live from 2 to 11 seconds and the circle ends at 12.
    /// Cleanup comes at 14, two seconds after attackingLenght has reopened the menu.
    /// </summary>
    IEnumerator attackingSlash()
    {
        yield return new WaitForSeconds(2f);

        slashes.SetActive(true);
        slashAttacks.canAttack = true;

        yield return new WaitForSeconds(9f);

        slashAttacks.canAttack = false;
        yield return new WaitForSeconds(1f);
        circleAnim.SetTrigger("end");

        yield return new WaitForSeconds(2f);
        // heart's rotation is reset so the next slash attack starts from the default angle.
        heart.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        slashes.SetActive(false);
        slashAttack.SetActive(false);

        // Clearing end keeps an unconsumed trigger from firing the next time this circle starts.
        circleAnim.ResetTrigger("end");
    }

    IEnumerator attackingKnife()
    {
        yield return new WaitForSeconds(2f);

        knifeAttack.GetComponent<knifeAttacks>().attack();

        yield return new WaitForSeconds(8f);

        // stopKnives was cleared in EnemyAttack; setting it here at 10 seconds stops the knives.
        // They are hidden at 12 seconds and the group at 14.
        stopKnives = true;

        yield return new WaitForSeconds(2f);
        circleAnim2.SetTrigger("end");

        knife1.SetActive(false);
        knife2.SetActive(false);
        knife3.SetActive(false);

        yield return new WaitForSeconds(2f);

        heart2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        knifeAttack.SetActive(false);

        circleAnim2.ResetTrigger("end");
    }

    IEnumerator attackingKnifeShield()
    {
        yield return new WaitForSeconds(2f);

        // stopKnives stays true through this 1-second warning, so the shield timer does not run
        // and the knives start only at 3 seconds.
        warning.SetActive(true);
        yield return new WaitForSeconds(1f);
        warning.SetActive(false);
        stopKnives = false;
        knifeAttackShield.GetComponent<shieldKnifeAttack>().attack();


        yield return new WaitForSeconds(8f);
        stopKnives = true;
        yield return new WaitForSeconds(1f);
        circleAnim3.SetTrigger("end");
        knifeShield1.SetActive(false);
        knifeShield2.SetActive(false);
        knifeShield3.SetActive(false);
        knifeShield4.SetActive(false);

        yield return new WaitForSeconds(2f);

        knifeAttackShield.SetActive(false);

        circleAnim3.ResetTrigger("end");
    }

    IEnumerator attackingKnivesSpinning()
    {
        yield return new WaitForSeconds(2f);

        knivesSpinningAttack.GetComponent<knivesSpinning>().attack();


        yield return new WaitForSeconds(10f);
        circleAnim4.SetTrigger("end");
        knivesSpinningAttack.GetComponent<knivesSpinning>().deactivate();
        // spin is static and shared by both spinning patterns, so either routine stops it for
        // both.
        knivesSpinning.spin = false;

        yield return new WaitForSeconds(2f);

        knivesSpinningAttack.SetActive(false);

        circleAnim4.ResetTrigger("end");
    }

    IEnumerator attackingKnivesSpinning2()
    {
        yield return new WaitForSeconds(2f);

        knivesSpinningAttack2.GetComponent<knivesSpinning>().attack();
        

        yield return new WaitForSeconds(10f);
        circleAnim5.SetTrigger("end");
        knivesSpinningAttack2.GetComponent<knivesSpinning>().deactivate();
        knivesSpinning.spin = false;

        yield return new WaitForSeconds(2f);

        knivesSpinningAttack2.SetActive(false);

        circleAnim5.ResetTrigger("end");
    }

    /// <summary>
    /// This runs alongside every pattern and hands the turn back. At 11 seconds the particles stop.
    /// At 12 the camera, fade, menu and enemy bar return and selected resets to 0, and 0.8 seconds
    /// later actionSelection accepts input again.
    /// </summary>
    IEnumerator attackingLenght()
    {

        yield return new WaitForSeconds(2f);

            // The dance plays only before phase 2, and at the end of the turn phase 2 returns to
            // idle2 instead of idle.
            if (phase2 == false)
        {
            cindyAnim.SetTrigger("dance");
        }


        yield return new WaitForSeconds(9f);

        particlesRed.Stop();    

        yield return new WaitForSeconds(1f);

        cameraAnim.SetTrigger("toPlayer");
        fadeAnim.SetTrigger("fadeOutFull");
        selectAction.SetActive(true);
        enemyHpBar.SetTrigger("in");
    
        keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";

        if (phase2 == false)
        {
            cindyAnim.SetTrigger("idle");
        }
        else
        {
            cindyAnim.SetTrigger("idle2");
        }
        circleGlowAttacking.SetActive(false);

        enemyHealthBar.SetActive(false);
        damageResults.SetActive(false);

        actionSelection.selected = 0;

        settings.canPause = true;

        yield return new WaitForSeconds(0.8f);

        actionSelection.canPress = true;

        btnSelect.Play();
        // The fight button is highlighted directly because selected was reset to 0 without a call
        // to nextButton.
        fightButtonAnim.SetTrigger("select");
    }
}
