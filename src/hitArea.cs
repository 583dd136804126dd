/*
 * Tracks whether the hit zone overlaps a pad and records that pad's name. When X is pressed during
 * the attack phase, an overlap counts as a hit through hitPad. A press with no overlap takes 10
 * from combo's bar and plays the same press animation and sound.
 */
using UnityEngine;

public class hitArea : MonoBehaviour
{
    public bool touching;
    public AudioSource hitSound;
    public AudioSource hitSound2;
    public static float soundPitch;
    public static string targetedPad;
    public Animator pentagramCircle;
    void Start()
    {
        soundPitch = 0.975f;
    }

    void Update()
    {
        hitSound.pitch = soundPitch;
        if (touching == true)
        {
            if (Input.GetKeyDown(KeyCode.X) && actionSelection.canAttack == true)
            {
                pentagramCircle.SetTrigger("padHit");
                hitPad();
                hitSound2.Play();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.X) && actionSelection.canAttack == true)
            {
                combo.barValue = combo.barValue - 10;
                pentagramCircle.SetTrigger("padHit");
                hitSound2.Play();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        touching = true;
        targetedPad = other.gameObject.name;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        touching = false;
        targetedPad = "";
    }
    /// <summary>
    /// Each hit refills the bar to 100 but lowers barSpeed by 2, adds 0.25 to the hit zone speed
    /// and 0.025 to the pitch. After six hits combo counts a full combo.
    /// </summary>
    public void hitPad()
    {
        hitSound.Play();
        attackingEnemy.hitAreaSpeed = attackingEnemy.hitAreaSpeed + 0.25f;
        combo.padcombo = combo.padcombo + 1;
        combo.padCount = combo.padCount - 1;
        combo.barValue = 100;
        combo.barSpeed = combo.barSpeed - 2;
        soundPitch = soundPitch + 0.025f;
    }
}
