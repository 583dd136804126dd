/*
 * A knife that spins in place until beginAttack is called. After 1 s, knifeAttacking turns it
 * toward target and moves it along its local right axis for 0.25/speed s, then stops it and, while
 * cindy.stopKnives is false, starts the same cycle again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class knife : MonoBehaviour
{

	public bool attacking;

	public GameObject target;

	/// <summary>
	/// Static, so one value sets the speed of every knife at once.
	/// </summary>
	public static float speed;

	public AudioSource attackSound;
	public AudioSource appearSound;
		void Start()
	{
		
	}

		void Update()
	{
		if(attacking == false)
		{
			gameObject.transform.Rotate (0, 0, -25 * Time.deltaTime * 25);
		}
		if(attacking == true)
		{
			gameObject.transform.position += gameObject.transform.right * Time.deltaTime * speed;	
		}
	}
	public void beginAttack()
	{
		StartCoroutine(knifeAttacking());
	}
	IEnumerator knifeAttacking()
	{
		yield return new WaitForSeconds(1);
		attackSound.Play();
		attacking = true;
		// InverseTransformPoint gives the target in the knife's own frame, so the atan2 angle is
		// the turn still needed from its current facing. For example, a target straight above in
		// local space gives 90.
		Vector3 vectorToTarget = transform.InverseTransformPoint(target.transform.position);
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		gameObject.transform.Rotate(0, 0, angle);
		// Distance flown is speed × 0.25/speed = 0.25 units whatever the speed; only the time
		// taken changes.
		yield return new WaitForSeconds(0.25f / speed);
		attacking = false;

		if(cindy.stopKnives == false)
		{
			beginAttack();
		}
		StopCoroutine(knifeAttacking());
	}
	
}
