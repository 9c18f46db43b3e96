/*
 * Reparents and hides characters on the school bus shortly after this object touches a "BusDoor"
 * trigger, using ScriptOnPlayer's counters to choose which ones. When j is 1 all three board
 * together. When i is 1, 2 or 3, one character boards. A per-case flag lets each case run once per
 * component.
 */
using UnityEngine.AI;
using UnityEngine;
using DG.Tweening;


public class CharactorScript : MonoBehaviour
{
    /// <summary>
    /// Each flag marks that one boarding case in delay_For_Start has run, so later door contacts do
    /// not reparent or hide the same character again. BusStopFlag covers the group case and
    /// BusStopFlag1 to 3 cover i == 1 to 3.
    /// </summary>
    bool BusStopFlag1 = false , BusStopFlag2 = false , BusStopFlag3 = false ,BusStopFlag = false ;


    public static   CharactorScript instance;
    int i = 2;
  /// <summary>
  /// Only the first instance to wake is stored; later ones leave instance unchanged and are not
  /// reached through it.
  /// </summary>
  private  void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
   private void Start()
    {
         
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BusDoor")
        {
            // The method is invoked by name after 0.1 seconds, so this string must match
            // delay_For_Start exactly if that method is renamed.
            Invoke("delay_For_Start", 0.1f);
        }
        if (other.tag == "Destination")
        {
        }
    }

    void delay_For_Start()
    {
        // j == 1 is the first stop, where all three characters board at once. BusStopFlag stops
        // this from repeating on later door contacts.
        if (BusStopFlag ==false && ScriptOnPlayer.instance.j == 1)
        {
            // The character is parented to the bus before it is hidden, so it moves with the bus.
            // When CharatorManager reactivates it, it reappears at the bus.
            CharatorManager.instance.CharactorObject[0].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[0].SetActive(false);
            CharatorManager.instance.CharactorObject[1].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[1].SetActive(false);

            CharatorManager.instance.CharactorObject[2].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[2].SetActive(false);
            BusStopFlag = true;
        }
        // These checks are independent ifs, not else-ifs, and each i value boards only its own
        // character: i == 1 takes CharactorObject[0], 2 takes [1] and 3 takes [2].
        if (ScriptOnPlayer.instance.i == 1&&!BusStopFlag1)
        {
            CharatorManager.instance.CharactorObject[0].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[0].SetActive(false);
            BusStopFlag1 = true;
        }
        if (ScriptOnPlayer.instance.i == 2&&!BusStopFlag2)
        {
            CharatorManager.instance.CharactorObject[1].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[1].SetActive(false);
            BusStopFlag2 = true;
        }
        if (ScriptOnPlayer.instance.i == 3&&!BusStopFlag3)
        {
            CharatorManager.instance.CharactorObject[2].transform.parent = ScriptOnPlayer.instance.SchoolBus.transform;
            CharatorManager.instance.CharactorObject[2].SetActive(false);
            BusStopFlag3 = true;
        }
    }

    public void Delay_Do_to_Detination()
    {
   

        Debug.Log("delay function");
    }
}
