/*
 * A pad that gets a random colour type: 1 is yellow and 2 is blue. When the static
 * hitArea.targetedPad matches its name, X is pressed and actionSelection.canAttack is true, the
 * pad clears the target and moves the effect onto its image. It then plays the hit animation for
 * its type, and a blue hit also flips the static attackingEnemy.direction between left and right.
 * destroyPad then rolls a new type and deactivates the pad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pad : MonoBehaviour
{

	public int padType;
	public int redCount;
	public GameObject padObj;

	public GameObject effect;
	public GameObject padImage;

	public Animator padColor;
	public Animator effectAnim;

	void Awake()
	{
		// Int Random.Range excludes the maximum, so the type is 1 or 2.
		padType = Random.Range(1, 3);
	}
	void Start()
	{
		padColor.ResetTrigger("blue");
		padColor.ResetTrigger("yellow");
		if(padType == 1)
		{
			padColor.SetTrigger("yellow");
		} 
		if(padType == 2)
		{
			padColor.SetTrigger("blue");
		} 

		if(padType == 3)
		{
			redCount = 3;
		}
	}

	void Update()
	{
		if(hitArea.targetedPad == gameObject.name && Input.GetKeyDown(KeyCode.X) && actionSelection.canAttack == true)
		{
			// Cleared first, so the same target cannot be handled again on a later frame.
			hitArea.targetedPad = "";
			effect.transform.position = padImage.transform.position;
			effect.transform.rotation = padImage.transform.rotation;
			
			// Both triggers are reset before one is set, so a leftover trigger from an earlier hit
			// cannot play instead.
			if(padType == 1)
			{
				effectAnim.ResetTrigger("yellowHit");
				effectAnim.ResetTrigger("blueHit");
				effectAnim.SetTrigger("yellowHit");
			}
			if(padType == 2)
			{
				effectAnim.ResetTrigger("blueHit");
				effectAnim.ResetTrigger("yellowHit");
				effectAnim.SetTrigger("blueHit");
				
				if(attackingEnemy.direction == "left")
				{
					attackingEnemy.direction = "right";
				} else if(attackingEnemy.direction == "right")
				{
					attackingEnemy.direction = "left";
				}
			}

			StartCoroutine(destroyPad());
		}
		// Set every frame, so a type rolled in destroyPad shows when the pad is enabled again.
		// Awake and Start do not run again on re-enable.
		padColor.ResetTrigger("blue");
		padColor.ResetTrigger("yellow");
		if(padType == 1)
		{
			padColor.SetTrigger("yellow");
		} 
		if(padType == 2)
		{
			padColor.SetTrigger("blue");
		} 
		
	}
	IEnumerator destroyPad()
	{
		yield return new WaitForSeconds(0.01f);
		// Rolled before deactivating, so the pad returns with a fresh colour.
		padType = Random.Range(1, 3);
		gameObject.SetActive(false);

		StopCoroutine(destroyPad());
	}
}
