/*
 * Keeps the player's health in a static field that any code can change. Start seeds it from
 * customHealth, and Update caps it at 100, shows it on the slider and text, and loads "death" once
 * it reaches 0 or less.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class playerHealth : MonoBehaviour
{

	public static float health;
	public float customHealth;

	public Slider healthBar;
	public TMP_Text healthTxt;
	void Start()
	{
		health = customHealth;
	}

	void Update()
	{
		if(health > 100)
		{
			health = 100;
		}

		healthBar.value = health;
		healthTxt.text = "" + health;

		if(health <= 0)
		{
			health = 0;
			SceneManager.LoadScene("death");
		}
	}
}
