/*
 * Plays the opening cutscene as a numbered sequence of dialogue lines. Start clears the text and
 * starts cutsceneStart, which plays the falling sound after 1 s, then 4 s later fades out, sets
 * DialogueID to 1 and arms a 50-frame cooldown. From then on, Update counts the cooldown down and
 * lets each X press advance DialogueID. An advance can play a one-off sound and blinks the panels,
 * which ResetDialogue turns back on. Every frame, Update writes the speaker, line and picture for
 * the current DialogueID, and reaching 40 loads "beforeFight". Holding Space for 2 s in total
 * loads "bossfight" at any point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class intro : MonoBehaviour
{

	public AudioSource falling;
	public AudioSource bell;
	public AudioSource wow;
	public AudioSource bamboo;
	public AudioSource spooky;
	public AudioSource music;

	public TMP_Text name;
	public TMP_Text dialogue;

	public Animator fade;

	public RawImage art;

	public GameObject dialogueObj;
	public GameObject artObj;

	/// <summary>
	/// The texture numbers do not follow DialogueID: ID 10 shows c7, and c10 is reused at IDs 14,
	/// 17, 19 and 25, so look up the branch in Update before swapping an image.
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
	public Texture c18;
	public Texture c19;
	public Texture c20;
	public Texture c21;
	public Texture c22;
	public Texture c23;
	public Texture c24;
	public Texture c25;
	public Texture c26;
	public Texture c27;
	public Texture c28;
	public Texture c29;
	public Texture c30;
	public Texture c31;
	public Texture c32;
	public Texture c33;
	public Texture c34;
	public Texture c35;

	/// <summary>
	/// Becomes true only once cooldown reaches zero, and is cleared again by each accepted X press.
	/// </summary>
	public bool canNext;
	/// <summary>
	/// Counted in frames, not seconds: 50 means 50 Update calls, about 0.83 s at 60 fps, so the gap
	/// between lines depends on frame rate.
	/// </summary>
	public float cooldown;
	/// <summary>
	/// 0 has no branch in Update and shows nothing, 1 to 39 are lines, and 40 leaves the scene.
	/// </summary>
	public int DialogueID;
	/// <summary>
	/// Seconds of Space held. Releasing drains it at the same rate, so holding 1.5 s, releasing for
	/// 0.5 s and holding another 1 s reaches 2 and skips.
	/// </summary>
	public float spaceTimer;

		void Start()
	{
		// The coroutine's first step is a wait, so all the resets below run before it does
		// anything.
		StartCoroutine(cutsceneStart());
		name.text = ""; 
		dialogue.text = "";
		canNext = false;
		DialogueID = 0;
		// A large value keeps canNext false through the 5-second opening; cutsceneStart replaces
		// it with 50 when the first line appears.
		cooldown = 9999;

		dialogueObj.SetActive(false);
		artObj.SetActive(true);

	}
	IEnumerator cutsceneStart()
	{
		yield return new WaitForSeconds(1);
		falling.Play();
		yield return new WaitForSeconds(4);
		fade.SetTrigger("out");
		// The next Update sees 1 and fills in the first line and picture.
		DialogueID = 1;

		cooldown = 50;

		dialogueObj.SetActive(true);
		artObj.SetActive(true);
	}
	/// <summary>
	/// Called one short wait after an X press hid the panels, so each advance makes the dialogue
	/// box blink once. It also turns artObj back on, which cancels the art hide at the X press.
	/// </summary>
	IEnumerator ResetDialogue()
	{
		yield return new WaitForSeconds(0.01f);
		dialogueObj.SetActive(true);
		artObj.SetActive(true);
		StopCoroutine(ResetDialogue());
	}
	void Update()
	{
		// Runs once per frame, so cooldown drops by one per frame rather than per second.
		if(cooldown > 0)
		{
			cooldown--;
		}
		if(cooldown <= 0)
		{
			canNext = true;
		}

		if(Input.GetKey(KeyCode.Space))
		{
			// GetKey is true on every held frame, and multiplying by deltaTime turns the sum into
			// seconds.
			spaceTimer += 1 * Time.deltaTime;
		} else if(spaceTimer > 0)
		{
			spaceTimer -= 1 * Time.deltaTime;
		}
		if(spaceTimer >= 2)
		{
			SceneManager.LoadScene("bossfight");
		}

		// GetKeyDown fires once per press, and canNext stays false for 50 frames afterwards, so a
		// press cannot skip more than one line.
		if(Input.GetKeyDown(KeyCode.X) && canNext == true)
		{
			canNext = false;
			cooldown = 50;
			DialogueID += 1;
			dialogueObj.SetActive(false);
			StartCoroutine(ResetDialogue());

			// These cues sit inside the press handler, so each plays once when its ID is entered
			// rather than on every frame that the ID is shown.
			if(DialogueID == 10)
			{
				wow.Play();
			}
			if(DialogueID == 13)
			{
				spooky.Play();
			}
			if(DialogueID == 21)
			{
				bamboo.Play();
			}
			if(DialogueID == 22)
			{
				bell.Play();
			}
			
			if(DialogueID == 4)
			{
				music.Play();
			}
			// IDs 7, 8, 9 and 12 set no new texture, so the previous picture (c6, or c8 at 12)
			// stays up without blinking. The other IDs hide the art until ResetDialogue shows it
			// again.
			if(DialogueID != 7 && DialogueID != 8 && DialogueID != 9 && DialogueID != 12)
			{
				artObj.SetActive(false);
			}
		}


		// Runs every frame, whether or not a key was pressed. IDs that set no name (2, 3, 16, 21,
		// 24, 33, 35) keep the previous speaker.
		if(DialogueID == 1)
		{
			name.text = "CHASE";
			dialogue.text = "Ugh.. My head..";
			art.texture = c1;
		}
		if(DialogueID == 2)
		{
			dialogue.text = "Where am I..";
			art.texture = c2;
		}
		if(DialogueID == 3)
		{
			dialogue.text = "..?";
			art.texture = c3;
		}
		if(DialogueID == 4)
		{
			name.text = "MINDY";
			dialogue.text = "Yo!";
			art.texture = c4;
		}
		if(DialogueID == 5)
		{
			name.text = "CHASE";
			dialogue.text = "Uhh.. ..yo?";
			art.texture = c5;
		}
		if(DialogueID == 6)
		{
			name.text = "MINDY";
			dialogue.text = "WAIT, YOU'RE A HUMAN???";
			art.texture = c6;
		}
		if(DialogueID == 7)
		{
			name.text = "CHASE";
			dialogue.text = "Yeah?";
		}
		if(DialogueID == 8)
		{
			name.text = "MINDY";
			dialogue.text = "LIKE FOR REALLL???";
		}
		if(DialogueID == 9)
		{
			name.text = "CHASE";
			dialogue.text = "Yeah!";
		}
		if(DialogueID == 10)
		{
			name.text = "MINDY";
			dialogue.text = ">:OOO";
			art.texture = c7;
		}
		if(DialogueID == 11)
		{
			name.text = "CHASE";
			dialogue.text = "So.. ..where am I again?";
			art.texture = c8;
		}
		if(DialogueID == 12)
		{
			name.text = "MINDY";
			dialogue.text = "In hell, duh!";
		}
		if(DialogueID == 13)
		{
			name.text = "CHASE";
			dialogue.text = "?!";
			art.texture = c9;
		}
		if(DialogueID == 14)
		{
			name.text = "CHASE";
			dialogue.text = "You're telling me that I'm dead?";
			art.texture = c10;
		}
		if(DialogueID == 15)
		{
			name.text = "MINDY";
			dialogue.text = "I'm not sure. Usually, it's the human soul which falls down here.";
			art.texture = c11;
		}
		if(DialogueID == 16)
		{
			dialogue.text = "BUT YOU GOT HERE IN LIKE FLESH AND STUFF!";
			art.texture = c12;
		}
		if(DialogueID == 17)
		{
			name.text = "CHASE";
			dialogue.text = "And what exactly do they do with the souls?";
			art.texture = c10;
		}
		if(DialogueID == 18)
		{
			name.text = "MINDY";
			dialogue.text = "I don't know that myself, but i suppose it's nothing good.";
			art.texture = c13;
		}
		if(DialogueID == 19)
		{
			name.text = "CHASE";
			dialogue.text = "Then what's gonna happen to me?";
			art.texture = c10;
		}
		if(DialogueID == 20)
		{
			name.text = "MINDY";
			dialogue.text = "...";
			art.texture = c14;
		}
		if(DialogueID == 21)
		{
			dialogue.text = "idk :3";
			art.texture = c15;
		}
		if(DialogueID == 22)
		{
			name.text = "CHASE";
			dialogue.text = "(I'm so dead..)";
			art.texture = c16;
		}
		if(DialogueID == 23)
		{
			name.text = "MINDY";
			dialogue.text = "Luckily, my sister is a leader of Darkforce Corps.";
			art.texture = c17;
		}

		if(DialogueID == 24)
		{
			dialogue.text = "She could take you to Lucifer and talk about it.";
			art.texture = c19;
		}
		if(DialogueID == 25)
		{
			name.text = "CHASE";
			dialogue.text = "Lucifer? Like THAT Lucifer?";
			art.texture = c10;
		}
		if(DialogueID == 26)
		{
			name.text = "MINDY";
			dialogue.text = "There's nothing to be worried about!";
			art.texture = c18;
		}
		if(DialogueID == 27)
		{
			name.text = "CHASE";
			dialogue.text = "Okay..";
			art.texture = c8;
		}
		if(DialogueID == 28)
		{
			name.text = "MINDY";
			dialogue.text = "What's your name, by the way?";
			art.texture = c19;
		}
		if(DialogueID == 29)
		{
			name.text = "CHASE";
			dialogue.text = "Chase.";
			art.texture = c8;
		}
		if(DialogueID == 30)
		{
			name.text = "MINDY";
			dialogue.text = "I'm Mindy!! So let's get going!";
			art.texture = c17;
		}
		if(DialogueID == 31)
		{
			// The name field is used here for a caption. Because the art is hidden on every frame
			// of this ID, it stays hidden even after ResetDialogue turns it on.
			name.text = "30 Minutes Later..";
			dialogue.text = "> Lucifer Hellquarters <";
			artObj.SetActive(false);
		}
		if(DialogueID == 32)
		{
			// The texture changes here while artObj is still hidden from ID 31, and ResetDialogue
			// then shows it with the new image.
			art.texture = c21;
			name.text = "MINDY";
			dialogue.text = "We're here!";
		}
		if(DialogueID == 33)
		{
			dialogue.text = "Take this with you.";
			art.texture = c22;
		}
		if(DialogueID == 34)
		{
			name.text = "CHASE";
			dialogue.text = "..?";
			art.texture = c23;
		}
		if(DialogueID == 35)
		{
			dialogue.text = "What is this?";
			art.texture = c24;
		}
		if(DialogueID == 36)
		{
			name.text = "MINDY";
			dialogue.text = "In case something messes up, eat it.";
			art.texture = c20;
		}
		if(DialogueID == 37)
		{
			name.text = "MINDY";
			dialogue.text = "Haven't tried it myself, but I heard it gives you power!";
			art.texture = c19;
		}

		if(DialogueID == 38)
		{
			name.text = "CHASE";
			dialogue.text = "...";
			art.texture = c23;
		}
		if(DialogueID == 39)
		{
			// Hidden on every frame, like ID 31, so no picture shows behind this line.
			artObj.SetActive(false);
			name.text = "CHASE";
			dialogue.text = "Alright.";
		}
		if(DialogueID == 40)
		{
			// Reached by the press after the last line, which ends the cutscene.
			artObj.SetActive(false);
			SceneManager.LoadScene("beforeFight");
		}
	}
}
