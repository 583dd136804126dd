/*
 * Launches up to three knives in a staggered attack. attack plays a warning sound and shows one
 * warning per knife, based on the static countOfKnives, then after 1 s activates knife1 and starts
 * its knife.beginAttack. knife2 and knife3 follow at 0.5 s steps when the count allows. Update
 * keeps each warning on its knife's position every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class knifeAttacks : MonoBehaviour
{

	public GameObject knife1;
	public GameObject knife2;
	public GameObject knife3;

	public GameObject warning1;
	public GameObject warning2;
	public GameObject warning3;

	/// <summary>
	/// Read as 1, 2 or 3; knife1 is launched for any value, including 0 or less.
	/// </summary>
	public static int countOfKnives;

	public AudioSource warnSfx;
		void Start()
	{
		
	}

		void Update()
	{
		// The warnings follow the knives even while the knives are inactive, so they appear where
		// each knife will start.
		warning1.transform.position = knife1.transform.position;
		warning2.transform.position = knife2.transform.position;
		warning3.transform.position = knife3.transform.position;
	}

	public void attack()
	{
		StartCoroutine(attacking());
	}
	IEnumerator attacking()
	{	

		warnSfx.Play();
		warning1.SetActive(true);
		if(countOfKnives == 2)
		{
			warning2.SetActive(true);
		} else if(countOfKnives == 3)
		{
			warning2.SetActive(true);
			warning3.SetActive(true);
		}

		// Each warning disappears as its knife is released.
		yield return new WaitForSeconds(1);

		knife1.SetActive(true);
		knife1.GetComponent<knife>().beginAttack();
		warning1.SetActive(false);
		
		if(countOfKnives > 1){
			yield return new WaitForSeconds(0.5f);
			knife2.SetActive(true);
			knife2.GetComponent<knife>().beginAttack();
			warning2.SetActive(false);
			
			if(countOfKnives == 3){
				yield return new WaitForSeconds(0.5f);
				knife3.SetActive(true);
				knife3.GetComponent<knife>().beginAttack();
				warning3.SetActive(false);
			}
		}
		
	}
}
