/*
 * A projectile that moves along its local right axis every frame at speed. beginAttack moves it to
 * pos and turns it toward target. Each frame it compares shield.targetedPad with its own object
 * name, and on a match it shakes circleUI, plays the blocked sound and deactivates itself.
 */
using UnityEngine;

public class knife2: MonoBehaviour
{

	public bool attacking;

	public GameObject target;

	public float speed;

	public AudioSource appearSound;

	public AudioSource blocked;
	public Animator circleUI;

	public Transform pos; 
		void Start()
	{
		
	}

		void Update()
	{
		gameObject.transform.position += gameObject.transform.right * Time.deltaTime * speed;	

		// The match is made by GameObject name, so each knife2 needs a unique name.
		if(shield.targetedPad == gameObject.name)
		{
			circleUI.SetTrigger("shake");
			blocked.Play();
			gameObject.SetActive(false);
		}
	}
	public void beginAttack()
	{
		gameObject.transform.position = pos.transform.position;
		// The angle is taken after moving to pos, so it aims from the start point.
		Vector3 vectorToTarget = transform.InverseTransformPoint(target.transform.position);
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		gameObject.transform.Rotate(0, 0, angle);
	}
}
