/*
 * Runs a healing card pick. While canPick is true and startcooldown has run out, each X deals one
 * of three cards, and each card's heal value comes from a roll of 1 to 100. Update turns the
 * pending roll into a value every frame, and SetRarity records and tints the card being dealt. The
 * third card starts flipping, which flips all three, adds their sum to player health and gives the
 * boss its turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class healing : MonoBehaviour
{
    public static bool canPick;
    public int cardNum;
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;
    public GameObject healed;
    public GameObject boss;
    public GameObject healvalTxt1;
    public GameObject healvalTxt2;
    public GameObject healvalTxt3;
    public Animator cardSpinning;
    public Animator cardFlip1;
    public Animator cardFlip2;
    public Animator cardFlip3;
    public Animator cameraAnim;
    public Animator enemyAnim;
    public AudioSource spinning;
    public AudioSource cardPicked;
    public AudioSource flipSfx;
    public float spinningVol;
    public int rngRarity;
    public int rarityValue;
    public int cardRarity1;
    public int cardRarity2;
    public int cardRarity3;
    public RawImage cardCol1;
    public RawImage cardCol2;
    public RawImage cardCol3;
    public int cardVal1;
    public int cardVal2;
    public int cardVal3;
    public TMP_Text txt1;
    public TMP_Text txt2;
    public TMP_Text txt3;
    public TMP_Text calculation;
    public int healCalculate;
    public ParticleSystem particles;
    public bool triggered;
    public ParticleSystem particlesHeal;
    /// <summary>
    /// Counts down in seconds; X presses are ignored while it is above zero.
    /// </summary>
    public static float startcooldown;
    void Start()
    {
        startcooldown = 0;
        triggered = false;
        particles.Stop();
        cardNum = 1;
        canPick = false;
        spinningVol = 0;
        // Random.Range with integers leaves out the upper bound, so rolls run from 1 to 100.
        rngRarity = Random.Range(1, 101);
    }
    void Awake()
    {
        particlesHeal.Stop();
    }
    void Update()
    {
        spinning.volume = spinningVol;
        // flipping reads this sum when it heals, so it always matches the three values shown.
        healCalculate = cardVal1 + cardVal2 + cardVal3;
        calculation.text = "+" + healCalculate;

        if (startcooldown > 0)
        {
            startcooldown = startcooldown - 1 * Time.deltaTime;
        }

        if (Input.GetKeyDown(KeyCode.X) && canPick == true && startcooldown <= 0)
        {
            slideCard();
            cardPicked.Play();
        }
        // triggered starts the particles once per pick, and flipping clears it at the end.
        if (canPick == true && triggered == false)
        {
            triggered = true;
            particles.Play();
        }
        // The spinning sound fades in at 1 per second up to 0.7 while picking and fades out once
        // picking ends.
        if (canPick == true && spinningVol < 0.7f)
        {
            spinningVol = spinningVol + 1 * Time.deltaTime;
        }
        if (canPick == false && spinningVol > 0)
        {
            spinningVol = spinningVol - 1 * Time.deltaTime;
        }
        // Roll 1 to 34 gives 5, 35 to 59 gives 10, 60 to 99 gives 20 and 100 gives 80, so the
        // chances are 34%, 25%, 40% and 1%. The value comes from the roll of the previous frame.
        // That roll matches the current one, because slideCard rerolls only after storing the
        // value.
        if (rngRarity < 35)
        {
            rarityValue = 5;
        }
        if (rngRarity < 60 && rngRarity >= 35)
        {
            rarityValue = 10;
        }
        if (rngRarity < 100 && rngRarity >= 60)
        {
            rarityValue = 20;
        }
        if (rngRarity == 100)
        {
            rarityValue = 80;
        }
        txt1.text = "" + cardVal1;
        txt2.text = "" + cardVal2;
        txt3.text = "" + cardVal3;
    }
    /// <summary>
    /// cardNum cycles 1, 2, 3 and back to 1. SetRarity runs before cardNum moves on, so it tints
    /// the card just dealt, and each deal stores rarityValue and then rolls for the next card.
    /// </summary>
    public void slideCard()
    {
        if (cardNum == 1)
        {
            card1.SetActive(true);
            SetRarity();
            cardNum = 2;
            cardVal1 = rarityValue;
            rngRarity = Random.Range(1, 101);
        }
        else
        {
            if (cardNum == 2)
            {
                card2.SetActive(true);
                SetRarity();
                cardNum = 3;
                cardVal2 = rarityValue;
                rngRarity = Random.Range(1, 101);
            }
            else
            {
                if (cardNum == 3)
                {
                    card3.SetActive(true);
                    SetRarity();
                    cardNum = 1;
                    cardVal3 = rarityValue;
                    rngRarity = Random.Range(1, 101);
                    // Setting canPick to false stops further deals and fades the spinning sound
                    // while the flip sequence plays.
                    cardSpinning.SetTrigger("out");
                    StartCoroutine(flipping());
                    canPick = false;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same thresholds as Update, so a card's tint matches the value it was given.
    /// </summary>
    void SetRarity()
    {

        if (cardNum == 1)
        {
            cardRarity1 = rngRarity;
        }
        else if (cardNum == 2)
        {
            cardRarity2 = rngRarity;
        }
        else if (cardNum == 3)
        {
            cardRarity3 = rngRarity;
        }



        if (rngRarity < 35)
        {
            if (cardNum == 1)
            {
                cardCol1.color = new Color32(68, 0, 140, 255);
            }
            else if (cardNum == 2)
            {
                cardCol2.color = new Color32(68, 0, 140, 255);
            }
            else if (cardNum == 3)
            {
                cardCol3.color = new Color32(68, 0, 140, 255);
            }
        }
        if (rngRarity < 60 && rngRarity >= 35)
        {
            if (cardNum == 1)
            {
                cardCol1.color = new Color32(129, 0, 144, 255);
            }
            else if (cardNum == 2)
            {
                cardCol2.color = new Color32(129, 0, 144, 255);
            }
            else if (cardNum == 3)
            {
                cardCol3.color = new Color32(129, 0, 144, 255);
            }

        }
        if (rngRarity < 100 && rngRarity >= 60)
        {
            if (cardNum == 1)
            {
                cardCol1.color = new Color32(144, 0, 63, 255);
            }
            else if (cardNum == 2)
            {
                cardCol2.color = new Color32(144, 0, 63, 255);
            }
            else if (cardNum == 3)
            {
                cardCol3.color = new Color32(144, 0, 63, 255);
            }
        }
        if (rngRarity == 100)
        {
            if (cardNum == 1)
            {
                cardCol1.color = new Color32(224, 147, 0, 255);
            }
            else if (cardNum == 2)
            {
                cardCol2.color = new Color32(224, 147, 0, 255);
            }
            else if (cardNum == 3)
            {
                cardCol3.color = new Color32(224, 147, 0, 255);
            }
        }
    }
    /// <summary>
    /// Flips the cards 0.5, 0.75 and 1.0 seconds in, then heals half a second later. For example,
    /// cards of 5, 20 and 10 heal 35.
    /// </summary>
    IEnumerator flipping()
    {
        yield return new WaitForSeconds(0.5f);
        cardFlip1.SetTrigger("flip");
        flipSfx.Play();
        yield return new WaitForSeconds(0.25f);
        cardFlip2.SetTrigger("flip");
        flipSfx.Play();
        yield return new WaitForSeconds(0.25f);
        cardFlip3.SetTrigger("flip");
        flipSfx.Play();

        yield return new WaitForSeconds(0.5f);
        healed.SetActive(true);
        particlesHeal.Play();
        playerHealth.health = playerHealth.health + healCalculate;
        card1.SetActive(false);
        card2.SetActive(false);
        card3.SetActive(false);
        healvalTxt1.SetActive(false);
        healvalTxt2.SetActive(false);
        healvalTxt3.SetActive(false);
        particles.Clear();
        particles.Stop();
        yield return new WaitForSeconds(2f);
        triggered = false;
        particlesHeal.Stop();
        cameraAnim.SetTrigger("toAction");
        if (cindy.phase2 == true)
        {
            enemyAnim.SetTrigger("dance");
        }
        // Gives the turn to the boss two seconds after the heal.
        boss.GetComponent<cindy>().EnemyAttack();
        healed.SetActive(false);
    }
}
