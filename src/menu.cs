/*
 * Runs the title screen as a set of states kept in static flags. The intro plays until a skip key
 * or endIntro clears introActive after 7 s, and an X press then opens the menu. There, the arrow
 * keys cycle optionID from 1 to 5 with wraparound, and all five labels are redrawn with markers
 * around the chosen one. X starts the game, opens options, how-to-play or credits, or quits, and X
 * closes how-to-play or credits again. A short cooldown keeps one X press from crossing two states
 * in the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{

	public GameObject intro;
	public GameObject pressx;
	public GameObject options;
	public GameObject copyright;
	public GameObject credits;
	public GameObject instructions;
	public GameObject hwtoPlay;

	public GameObject istreg;

	public GameObject blackscreen;

	/// <summary>
	/// These statics belong to the class, so they keep their values between scene loads; Start
	/// resets only the first three.
	/// </summary>
	public static bool introActive;
	public static bool menuActive;
	public static bool optionsActive;
	public static bool creditsActive;
	public static bool howtoplayActive;
	public static bool otherOptionsActive;

	public Animator fade;

	public AudioSource pressSfx;
	public AudioSource selectSfx;
	public AudioSource music;

	public int optionID;
	public TMP_Text keyInstruction;

	public TMP_Text opt1;
	public TMP_Text opt2;
	public TMP_Text opt3;
	public TMP_Text opt4;
	public TMP_Text opt5;

	/// <summary>
	/// In seconds; each transition sets it to 0.05.
	/// </summary>
	public float cooldown;

	public static bool gameFinished;
	void Start()
	{
		Cursor.visible = false;
		optionID = 1;
		
		introActive = true;
		menuActive = false;
		optionsActive = false;

		StartCoroutine(endIntro());
	}
	void Awake()
	{
		intro.SetActive(true);
	}
	void Update()
	{

		//COOLDOWN
		if(cooldown > 0)
		{
			cooldown -= 1 * Time.deltaTime;
		}

		//INTRO SKIP BUTTON
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.X) && introActive == true)
		{
			intro.SetActive(false);
			introActive = false;
			cooldown = 0.05f;
		}

		//FROM INTRO TO MENU
		if(Input.GetKeyDown(KeyCode.X) && introActive == false && menuActive == false && cooldown <= 0 && otherOptionsActive == false)
		{
			menuActive = true;
			pressSfx.Play();
			pressx.SetActive(false);
			copyright.SetActive(true);
			fade.SetTrigger("fade");
			instructions.SetActive(true);
			cooldown = 0.05f;
		}


		//MENU OPTION SCROLLING
		if(Input.GetKeyDown(KeyCode.DownArrow) && menuActive == true)
		{
			optionID += 1;
			selectSfx.Play();
			keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
		}
		if(Input.GetKeyDown(KeyCode.UpArrow) && menuActive == true)
		{
			optionID -= 1;
			selectSfx.Play();
			keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
		}

		// Each press changes optionID by exactly one, so 6 wraps to 1 and 0 wraps to 5.
		if(optionID == 6)
		{
			optionID = 1;
		} else if(optionID == 0)
		{
			optionID = 5;
		}


		// The labels are rewritten every frame, so each one only has to check whether it is the
		// chosen option.
		if(optionID == 1)
		{
			opt1.text = "> play <";
		} else {
			opt1.text = "play";
		}


		if(optionID == 2)
		{
			opt2.text = "> options <";
		} else {
			opt2.text = "options";
		}


		if(optionID == 3)
		{
			opt3.text = "> how to play <";
		} else {
			opt3.text = "how to play";
		}


		if(optionID == 4)
		{
			opt4.text = "> credits <";
		} else {
			opt4.text = "credits";
		}


		if(optionID == 5)
		{
			opt5.text = "> quit <";
		} else {
			opt5.text = "quit";
		}


		if(menuActive == true && Input.GetKeyDown(KeyCode.X))
		{
			// menuActive is checked again here because each branch clears it, so a single press
			// acts on one option only.
			if(optionID == 1 && cooldown <= 0 && menuActive == true)
			{
				pressSfx.Play();
				music.Stop();
				blackscreen.SetActive(true);
				// Music stops and the black screen shows now, and toIntro loads the next scene 2 s
				// later.
				StartCoroutine(toIntro());
				menuActive = false;
			}

			if(optionID == 2 && cooldown <= 0 && menuActive == true)
			{
				otherOptionsActive = true;
				options.SetActive(true);
				optionsActive = true;
				menuActive = false;
			}

			if(optionID == 3 && cooldown <= 0 && menuActive == true)
			{
				otherOptionsActive = true;
				// The cooldown blocks the close handler below from firing on this same press.
				cooldown = 0.05f;
				hwtoPlay.SetActive(true);
				howtoplayActive = true;
				menuActive = false;
				keyInstruction.text = "X - BACK";
			}

			if(optionID == 4 && cooldown <= 0 && menuActive == true)
			{
				otherOptionsActive = true;
				cooldown = 0.05f;
				credits.SetActive(true);
				creditsActive = true;
				menuActive = false;
				keyInstruction.text = "X - BACK";
			}

			if(optionID == 5)
			{
				keyInstruction.text = "bye";
				Application.Quit();
			}
		}

		// Opening credits set cooldown to 0.05, so this close only runs on a later press.
		if(Input.GetKeyDown(KeyCode.X) && creditsActive == true && cooldown <= 0)
		{
			cooldown = 0.05f;
			credits.SetActive(false);
			menuActive = true;
			creditsActive = false;
			otherOptionsActive = false;
			keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
		}
		if(Input.GetKeyDown(KeyCode.X) && howtoplayActive == true && cooldown <= 0)
		{
			cooldown = 0.05f;
			hwtoPlay.SetActive(false);
			menuActive = true;
			howtoplayActive = false;
			otherOptionsActive = false;
			keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
		}

		// All three keys must be held down on the same frame.
		if(Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.K) && Input.GetKey(KeyCode.A))
		{
			istreg.SetActive(true);
		}

	}

	IEnumerator endIntro()
	{
		yield return new WaitForSeconds(7);
		introActive = false;
	}
	IEnumerator toIntro()
	{
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("intro");
	}
}
