/*
 * Drives three passengers, each stored under the same index in the agent, animimation and
 * CharactorObject arrays. ScriptOnPlayer calls in at pickup stops, where the passengers walk to
 * the bus door and CharactorScript then hides them on the bus. It also calls in at drop-off
 * points, where they are reactivated and, after timed Invokes, given nav destinations and
 * unparented from the bus. Each delayed step reads ScriptOnPlayer.instance's i and j at the moment
 * it runs, not when it was scheduled. If those counters change in between, a later step acts on a
 * different character.
 */
using UnityEngine.AI;
using UnityEngine;

public class CharatorManager : MonoBehaviour
{
    /// <summary>
    /// Each flag lets one walk-to-door case in Walk_And_Idle_Of_Buy_From_Start run only once.
    /// BusStopFlag covers j == 1 and BusStopFlag1 to 3 cover i == 1 to 3.
    /// </summary>
    bool BusStopFlag1 = false, BusStopFlag2 = false, BusStopFlag3 = false , BusStopFlag = false;


    /// <summary>
    /// Every method here indexes 0, 1 and 2 directly, so agent, animimation and CharactorObject
    /// each need at least three entries in the same order.
    /// </summary>
    public NavMeshAgent[] agent;

    public Animation[] animimation;
    public GameObject[] CharactorObject;

    
    public Transform ColliderOf_Door ,Boy1Destination,Boy2Destination,GirlDestination;

    /// <summary>
    /// ScriptOnPlayer enables the first four camera objects at stops, and Delay_For_Close_Camera
    /// turns them off again.
    /// </summary>
    public GameObject CameraStopPointOne, CameraStopPointTwo, CameraStopPointThree,CameraStopPointFour,CameraStopFifth;

    public GameObject Point1, Point2, Point3, Point4;

    public static CharatorManager instance;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
       
    }

    void Update()
    {
        
    }
    /// <summary>
    /// This method only sets each nav destination to the door and starts the "walk" clip. Boarding
    /// happens when the character reaches the door trigger. Example: with i == 2 only agent[1] is
    /// sent.
    /// </summary>
    public void Walk_And_Idle_Of_Buy_From_Start()
    {if (BusStopFlag ==false&& ScriptOnPlayer.instance.j == 1)
        {
            agent[0].destination = ColliderOf_Door.position;
            animimation[0].Play("walk");
            agent[1].destination = ColliderOf_Door.position;
            animimation[1].Play("walk"); 
            agent[2].destination = ColliderOf_Door.position;
            animimation[2].Play("walk");
            BusStopFlag = true;
        }
        if (BusStopFlag1 == false && ScriptOnPlayer.instance.i == 1)
        {
            agent[0].destination = ColliderOf_Door.position;
            animimation[0].Play("walk");

            BusStopFlag1 = true;
        }
        if (BusStopFlag2 == false && ScriptOnPlayer.instance.i == 2)
        {
            agent[1].destination = ColliderOf_Door.position;
            animimation[1].Play("walk");
            BusStopFlag2 = true;
        }
        if (BusStopFlag3 == false && ScriptOnPlayer.instance.i == 3)
        {
            agent[2].destination = ColliderOf_Door.position;
            animimation[2].Play("walk");

            BusStopFlag3 = true;
        }
    }
    /// <summary>
    /// Used for the j == 5 drop-off. All three are shown and start walking at 0 s, get their
    /// destinations at 2 s, and are unparented from the bus at 4 s.
    /// </summary>
    public void Walk_And_Idle_Of_Buy_to_Destination()
    {
        CharactorObject[0].SetActive(true);
        CharactorObject[1].SetActive(true);
        CharactorObject[2].SetActive(true);
        Invoke("Delay_to_Detination", 2f);
        animimation[0].Play("walk");
        animimation[1].Play("walk");
        animimation[2].Play("walk");
        Debug.Log("Walk_And_Idle_Of_Buy_to_Destination");

    }


    /// <summary>
    /// j == 2, 3 and 4 each release one character, [0], [1] and [2] respectively, by reactivating
    /// it and starting its walk clip.
    /// </summary>
    public void Destination_One_Two_Three()
    {
        if (ScriptOnPlayer.instance.j == 2)
        {
            CharactorObject[0].SetActive(true);
            Invoke("Delay_Do_to_Detination", 2f);
            animimation[0].Play("walk");
        }
        if (ScriptOnPlayer.instance.j == 3)
        {
            CharactorObject[1].SetActive(true);
            Invoke("Delay_Do_to_Detination", 2f);
            animimation[1].Play("walk");
        }
        if (ScriptOnPlayer.instance.j == 4)
        {
            CharactorObject[2].SetActive(true);
            Invoke("Delay_Do_to_Detination", 2f);
            animimation[2].Play("walk");
        }
    }
    /// <summary>
    /// This method re-reads j two seconds after Destination_One_Two_Three. The same character is
    /// sent on, then unparented two seconds later, only if j is unchanged.
    /// </summary>
    void Delay_Do_to_Detination()
    {
        if (ScriptOnPlayer.instance.j == 2)
        {
            Invoke("delay_false_object", 2f);
            agent[0].destination = GirlDestination.position;
        }
        if (ScriptOnPlayer.instance.j == 3)
        {
            Invoke("delay_false_object", 2f);
            agent[1].destination = Boy2Destination.position;
        }
        if (ScriptOnPlayer.instance.j == 4)
        {
            Invoke("delay_false_object", 2f);
            agent[2].destination = Boy1Destination.position;
        }
        Debug.Log("delay function");
    }
    void delay_false_object()
    {
        if (ScriptOnPlayer.instance.j == 2)
        {
            // Clearing the parent leaves the character where it walked to, instead of moving it
            // with the bus when the bus drives on.
            CharactorObject[0].transform.parent = null;
        }
        if (ScriptOnPlayer.instance.j == 3)
        {
            CharactorObject[1].transform.parent = null;
        }
        if (ScriptOnPlayer.instance.j == 4)
        {
            CharactorObject[2].transform.parent = null;
        }
    }
    /// <summary>
    /// Closes the stop camera six seconds after ScriptOnPlayer enables it at a stop.
    /// </summary>
    public void camera_see_delay()
    {
        Invoke("Delay_For_Close_Camera", 6.0f);
    }

    /// <summary>
    /// j and i are checked independently, so one call can turn off more than one camera when both
    /// counters match.
    /// </summary>
    void Delay_For_Close_Camera()
    {
        if (ScriptOnPlayer.instance.j == 1)
        {
            CameraStopPointFour.SetActive(false);
        }
        if (ScriptOnPlayer.instance.i == 1)
        {
            CameraStopPointOne.SetActive(false);
        }
        if (ScriptOnPlayer.instance.i == 2)
        {
            CameraStopPointTwo.SetActive(false);
        }
        if (ScriptOnPlayer.instance.i == 3)
        {
            CameraStopPointThree.SetActive(false);
        }
    }

    void Delay_to_Detination()
    {
        // The nav destinations are set now, and delay_false_object_null unparents all three two
        // seconds later.
        Invoke("delay_false_object_null", 2f);
        agent[0].destination = Boy1Destination.position;
        agent[1].destination = Boy2Destination.position;
        agent[2].destination = GirlDestination.position;
        Debug.Log("delay function");
    }
    void delay_false_object_null()
    {
            CharactorObject[0].transform.parent = null;
            CharactorObject[1].transform.parent = null;
            CharactorObject[2].transform.parent = null;
    }
}
