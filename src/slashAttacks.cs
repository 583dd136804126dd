/*
 * Once the static canAttack is set, counts down countdownValue seconds and fires slash1, slash2
 * and slash3 in turn, showing each one's ready marker first. The counter and flags are static, so
 * every instance shares them.
 */
using UnityEngine;

public class slashAttacks : MonoBehaviour
{
    public float countdown;
    public static float countdownValue;
    public int slashNumber;
    public static int slashID;
    public GameObject slash1;
    public GameObject slash2;
    public GameObject slash3;
    public GameObject ready1;
    public GameObject ready2;
    public GameObject ready3;
    public static bool canAttack;
    void Start()
    {
        canAttack = false;
        // countdown copies the static value here and again after each slash, so a change to
        // countdownValue takes effect on the next cycle.
        countdown = countdownValue;
        slashID = 1;
    }
    void Update()
    {
        // slashID reaches 4 after the third slash and returns to 1 on the next frame, cycling 1,
        // 2, 3.
        if(slashID == 4){
            slashID = 1;
        }
        if(canAttack){
         countdown -= 1*Time.deltaTime;
         if(countdown <= 0){
             if(slashID == 1){
                 ready1.SetActive(true);
                 slash1.GetComponent<slashes>().slash();
             }
             if(slashID == 2){
                 ready2.SetActive(true);
                 slash2.GetComponent<slashes>().slash();
             }
             if(slashID == 3){
                 ready3.SetActive(true);
                 slash3.GetComponent<slashes>().slash();
             }
             countdown = countdownValue;
             slashID++;
         }
        }
    }
}
