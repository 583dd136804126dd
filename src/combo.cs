/*
 * Runs the player's attack round, using static counters that hitArea updates on every pad press.
 * While attacks are allowed a bar drains each frame and each pad hit refills it. Clearing all six
 * pads counts a full combo, turns the pad ring and respawns the pads. When the bar reaches zero,
 * either attack or missed runs once. attack works out damage from combos and pads, plays the hit,
 * and then loads the after-fight scene or resets the round and opens dialogue. missed gives the
 * boss its turn and resets the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;

public class combo : MonoBehaviour
{
    /// <summary>
    /// padcombo counts every pad hit this round, padCount counts the pads still standing in the
    /// current ring of six, and fullCombo counts the rings cleared.
    /// </summary>
    public static int padcombo;
    public static int padCount;
    public static int fullCombo;
    public GameObject pad1;
    public GameObject pad2;
    public GameObject pad3;
    public GameObject pad4;
    public GameObject pad5;
    public GameObject pad6;
    public GameObject allPads;
    public GameObject comboText;
    public GameObject praise;
    public GameObject circleGlow;
    public GameObject glowAttack;
    public GameObject glowAttackFail;
    public GameObject attackingGroup;
    public GameObject damageDealt;
    public GameObject bossHealthbar;
    public GameObject dialogueBox;
    public GameObject boss;
    public Slider sliderBar;
    /// <summary>
    /// barSpeed starts at 0 and drops by 2 on each pad hit, so it speeds up the drain of barValue
    /// rather than slowing it.
    /// </summary>
    public static float barValue;
    public static float barSpeed;
    public TMP_Text combotxt;
    public TMP_Text padstxt;
    public TMP_Text praisetxt;
    public TMP_Text finalCombotxt;
    public TMP_Text finalPadstxt;
    public TMP_Text totaltxt;
    public TMP_Text damageDealtxt;
    public TMP_Text keyInstruction;
    public string choosenText;
    public AudioSource fullComboSound;
    public AudioSource hurt;
    public AudioSource swordSwing;
    public float fullComboPitch;
    /// <summary>
    /// Written into the lens distortion every frame. A hit sets it to -0.7, and it then climbs back
    /// toward 0.
    /// </summary>
    public float lensIntensity;
    public Animator cameraAnim;
    public Animator cindyAnim;
    public Animator fadeAnim;
    public bool attacking;
    public bool decreaseIntens;
    public static float finalDamage;

    [SerializeField]
    private Volume postProcessingVolume;
    private LensDistortion lens;
    /// <summary>
    /// Start and the end of both coroutines set the same round values; a new field added to the
    /// round needs resetting in all three places.
    /// </summary>
    void Start()
    {
        padcombo = 0;
        padCount = 6;
        barValue = 100;
        barSpeed = 0;
        fullCombo = 0;
        comboText.SetActive(false);
        fullComboPitch = 0.99f;
        attacking = false;
        decreaseIntens = false;
    }
    private void Awake() 
    {
        // Update writes to the lens effect every frame, so the volume's profile has to contain a
        // lens distortion override.
        postProcessingVolume.profile.TryGet(out lens);
    }
    void Update()
    {
        sliderBar.value = barValue;
        lens.intensity.Override(lensIntensity);

        if (actionSelection.canAttack == true)
        {
            // The 0.2 is taken off once per frame and barSpeed is scaled by frame time. With
            // barSpeed at -10 after five hits and 60 fps, the bar loses about 0.2 + 0.17 = 0.37 a
            // frame.
            barValue = barValue - 0.2f + barSpeed * Time.deltaTime;
        }

        fullComboSound.pitch = fullComboPitch;
        if (padCount == 0)
        {
            // Turning the ring 45 degrees puts the respawned pads in new places. Resetting
            // padCount at once keeps this block from firing again on the next frame.
            allPads.transform.Rotate(0, 0, 45);
            padCount = 6;
            fullCombo = fullCombo + 1;
            praise.SetActive(true);
            chooseText();
            fullComboSound.Play();
            fullComboPitch = fullComboPitch + 0.01f;
            circleGlow.SetActive(true);
            StartCoroutine(spawnPads());
        }
        combotxt.text = "COMBO! x" + fullCombo;
        padstxt.text = "PADS x" + padcombo;

        praisetxt.text = choosenText;
        // These texts use the same formula as calculateDamage, so the breakdown shown adds up to
        // the total.
        finalCombotxt.text = "COMBO..." + (fullCombo * 54);
        if (fullCombo < 4)
        {
            finalPadstxt.text = "PADS..." + (padcombo * 3);
        }
        else
        {
            finalPadstxt.text = "PADS..." + padcombo;
        }
        totaltxt.text = "TOTAL..." + finalDamage;
        damageDealtxt.text = "" + finalDamage;
        

        if (fullCombo > 0)
        {
            comboText.SetActive(true);
        }
        else
        {
            comboText.SetActive(false);
        }
        // attacking stays true until the coroutine resets the round, which keeps a zero bar from
        // starting a new coroutine on every frame.
        if (barValue <= 0 && attacking == false)
        {
            if (fullCombo > 0)
            {
                StartCoroutine(attack());
                attacking = true;
            }
            else
            {
                StartCoroutine(missed());
                attacking = true;
            }
        }
        if (decreaseIntens == true)
        {
            lensIntensity = lensIntensity + 0.2f * Time.deltaTime;
        }
        // Pulls a negative intensity back toward zero at 0.5 per second after the hit sets it to
        // -0.7.
        if (lensIntensity < 0)
        {
            lensIntensity = lensIntensity + 0.5f * Time.deltaTime;
        }
    }
    /// <summary>
    /// The pads come back a moment after the ring turns, and the praise and glow stay up for 0.85
    /// seconds more.
    /// </summary>
    IEnumerator spawnPads()
    {
        yield return new WaitForSeconds(0.01f);
        pad1.SetActive(true);
        pad2.SetActive(true);
        pad3.SetActive(true);
        pad4.SetActive(true);
        pad5.SetActive(true);
        pad6.SetActive(true);
        yield return new WaitForSeconds(0.85f);
        praise.SetActive(false);
        circleGlow.SetActive(false);
        StopCoroutine(spawnPads());
    }
    public void chooseText()
    {
        if (fullCombo == 1)
        {
            choosenText = "GOOD!";
        }
        if (fullCombo == 2)
        {
            choosenText = "NOT BAD!";
        }
        if (fullCombo == 3)
        {
            choosenText = "KEEP GOIN'!";
        }
        if (fullCombo == 4)
        {
            choosenText = "BLOODY!";
        }
        if (fullCombo == 5)
        {
            choosenText = "HELLISH!";
        }
        if (fullCombo == 6)
        {
            choosenText = "DIABOLICAL!";
        }
        if (fullCombo == 10)
        {
            choosenText = "bro wtf";
        }
    }
    /// <summary>
    /// Locks input, then plays the hit. After that it either ends the fight or resets the round and
    /// opens the boss dialogue.
    /// </summary>
    IEnumerator attack()
    {
        attackingEnemy.canRotate = false;
        actionSelection.canAttack = false;
        keyInstruction.text = "";
        // This has to run before the check below, because it is what sets the boss's remaining
        // health for that check.
        calculateDamage();
        decreaseIntens = true;
        fadeAnim.SetTrigger("fadeOut");
        cindyAnim.SetTrigger("confused");
        cameraAnim.SetTrigger("toEnemy");
        glowAttack.SetActive(true);
        attackingGroup.SetActive(false);
        yield return new WaitForSeconds(2.05f);
        cindyAnim.ResetTrigger("confused");
        damageDealt.SetActive(true);
        // If the hit would bring the boss to zero or below, the after-fight scene loads, and the rest
        // of this coroutine does not run.
        if (cindy.damageResult <= 0)
        {
            SceneManager.LoadScene("afterFight");
            yield break;
        }
        lensIntensity = -0.7f;
        hurt.Play();
        // Remaining health above 1500 uses the first hurt animation. At or below 1500, the point
        // where the boss dialogue switches phase, it uses the second.
        if (cindy.damageResult > 1500f)
        {
            cindyAnim.SetTrigger("hurt");
        }
        else
        {
            cindyAnim.SetTrigger("hurt2");
        }
        decreaseIntens = false;
        bossHealthbar.SetActive(true);
        yield return new WaitForSeconds(2.5f);

        dialogueBox.SetActive(true);
        swordSwing.Play();
        // Opens the next boss line; cindyDialogues wraps the step back into its repeating range.
        cindyDialogues.dialogID = cindyDialogues.dialogID + 1;
        keyInstruction.text = "X - CONTINUE";
        // Puts the round back to its starting values, and also resets the hit zone's sound pitch
        // and speed that hitPad raises.
        padcombo = 0;
        padCount = 6;
        barValue = 100;
        barSpeed = 0;
        fullCombo = 0;
        comboText.SetActive(false);
        fullComboPitch = 0.99f;
        hitArea.soundPitch = 0.975f;
        attacking = false;
        decreaseIntens = false;
        attackingEnemy.hitAreaSpeed = 9;
        pad1.SetActive(true);
        pad2.SetActive(true);
        pad3.SetActive(true);
        pad4.SetActive(true);
        pad5.SetActive(true);
        pad6.SetActive(true);
        StopCoroutine(attack());
    }
    /// <summary>
    /// Each combo is worth 54, and pads are worth 3 each below four combos and 1 each from four on.
    /// For example, 3 combos and 20 pads give 162 + 60 = 222, while 4 combos and 26 pads give 216 +
    /// 26 = 242.
    /// </summary>
    public void calculateDamage()
    {
        if (fullCombo < 4)
        {
            finalDamage = (fullCombo * 54) + (padcombo * 3);
        }
        else
        {
            finalDamage = (fullCombo * 54) + padcombo;
        }
        cindy.damageResult = cindy.health - finalDamage;
    }
    /// <summary>
    /// The empty-bar path with no combo: no damage is worked out, and after the same 2.05 second
    /// wait the boss attacks and the round resets.
    /// </summary>
    IEnumerator missed()
    {
        glowAttackFail.SetActive(true);
        attackingEnemy.canRotate = false;
        actionSelection.canAttack = false;
        keyInstruction.text = "";
        attackingGroup.SetActive(false);
        fadeAnim.SetTrigger("fadeOut");
        cameraAnim.SetTrigger("toEnemy");
        yield return new WaitForSeconds(2.05f);
        glowAttackFail.SetActive(false);
        // The dance trigger and the camera return run right after EnemyAttack is called.
        boss.GetComponent<cindy>().EnemyAttack();
        if (cindy.phase2 == true)
        {
            cindyAnim.SetTrigger("dance");
        }
        cameraAnim.SetTrigger("toAction");
        fadeAnim.SetTrigger("fadeInFull");
        padcombo = 0;
        padCount = 6;
        barValue = 100;
        barSpeed = 0;
        fullCombo = 0;
        comboText.SetActive(false);
        fullComboPitch = 0.99f;
        hitArea.soundPitch = 0.975f;
        attacking = false;
        attackingEnemy.hitAreaSpeed = 9;
        pad1.SetActive(true);
        pad2.SetActive(true);
        pad3.SetActive(true);
        pad4.SetActive(true);
        pad5.SetActive(true);
        pad6.SetActive(true);
        StopCoroutine(missed());
    }
}
