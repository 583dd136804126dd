/*
 * Runs a ring of knives that spins and reverses direction. attack shows the warning for 1 s, then
 * the knives, and after another 1 s sets the static spin flag, plays a sound and picks a flip
 * interval and a starting direction. While spinning, Update rotates the knives and the warning
 * together, adds deltaTime to countdown, and flips the direction with a sound each time countdown
 * reaches rngTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class knivesSpinning : MonoBehaviour
{

	public GameObject knives;
	public GameObject warning;

	public static bool spin;
	public static float rotationSpeed;
	public int rngDirection;
	public int rngTimer;
	public float countdown;
	public AudioSource changeDirSound;
		void Start()
	{
		countdown = 0f;
	}

		void Update()
	{
		if(spin == true && rngDirection == 1)
		{
			// rotationSpeed appears twice, so the turn rate is its square in degrees per second:
			// 10 gives 100°/s.
			knives.transform.Rotate (0, 0, rotationSpeed * Time.deltaTime * rotationSpeed);
			warning.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime * rotationSpeed);
		}
		if(spin == true && rngDirection == 2)
		{
			knives.transform.Rotate (0, 0, -rotationSpeed * Time.deltaTime * rotationSpeed);
			warning.transform.Rotate(0, 0, -rotationSpeed * Time.deltaTime * rotationSpeed);
		}

		// rngTimer is picked once per attack, so flips come at a fixed interval for that attack.
		if(countdown >= rngTimer)
		{
			changeDirSound.Play();
			countdown = 0;
			if(rngDirection == 1){
			rngDirection = 2;
			}
			else if(rngDirection == 2){
				rngDirection = 1;
			}
		}

		if(spin == true)
		{
			countdown += 1 * Time.deltaTime;
		}
	}

	public void attack()
	{
		StartCoroutine(attacking());
	}
	IEnumerator attacking()
	{
		// Resetting here makes the first flip come a full interval after spinning starts.
		countdown = 0;

		warning.SetActive(true);
		yield return new WaitForSeconds(1);
		warning.SetActive(false);
		knives.SetActive(true);
		yield return new WaitForSeconds(1);

		spin = true;
		changeDirSound.Play();
		// Random.Range with int bounds excludes the maximum: rngTimer is 2 to 5 and rngDirection
		// is 1 or 2.
		rngTimer = Random.Range(2, 6);
		rngDirection = Random.Range(1, 3);
	}
	public void deactivate()
	{
		knives.SetActive(false);
	}
}
