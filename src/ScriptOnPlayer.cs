/*
 * Sits on the bus and turns trigger contacts into the stop sequence. Pickup tags set i, or j = 1
 * for the first group stop. They also freeze the rigidbody, enable a stop camera and the next
 * marker, and schedule boarding. Drop-off tags set j and schedule the door opening and passenger
 * release. CharatorManager and CharactorScript read the public i and j to choose which character
 * each delayed step handles. Most steps are chained through Invoke by method name.
 */
using UnityEngine;

public class ScriptOnPlayer : MonoBehaviour
{
    /// <summary>
    /// Each trigger tag has its own flag, so each stop or destination fires once even if the bus
    /// leaves and re-enters its collider.
    /// </summary>
    bool BusStopFlag = false, endFlag = false, BusStopFlag1 = false, BusStopFlag2 = false, BusStopFlag3 = false, endFlagSecond = false, endFlagThird = false, endFlagOne = false;
    public bool flag_Of_Level_Compel = false;
    public GameObject SchoolBus,StopPointOne,StopPointTwo,StopPointThree;
    public Transform BusDoor;
    public Animator DoorAnim;
    public RuntimeAnimatorController DoorOpen,DoorClose;
    public static ScriptOnPlayer instance;
    public GameObject AdvicePanel,Arrow;
    
     public  Transform[] Destination;    
    /// <summary>
    /// i is the last pickup stop reached (1 to 3). j is 1 after the group stop and 2 to 5 at
    /// drop-offs. Each keeps its value until another trigger overwrites it.
    /// </summary>
    public int i,j;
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
        // Turns the arrow each frame toward Destination[0] only, so the array needs at least one
        // element.
        Arrow.transform.LookAt(Destination[0]);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "StopBusDestination")
        {
            AdvicePanel.SetActive(true);
            
            Invoke("Delay_Advice", 3f);

        }
        if (other.tag == "BusStop" && BusStopFlag == false)
        {
            DoorAnim.enabled = true;
            j = 1;
            // A kinematic rigidbody is not moved by physics, so the bus holds still during
            // boarding until Delay_DoorClosed turns this off.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CharatorManager.instance.CameraStopPointFour.SetActive(true);
            Invoke("Delay_get_charactor_function", 1f);
            CharatorManager.instance.camera_see_delay();
            CharatorManager.instance.Point2.SetActive(true);
            // Timeline from this contact: the walk to the door starts at 1 s, the camera closes at
            // 6 s, the next stop is revealed at 7 s, and the door closes and physics resumes at 8
            // s.
            Invoke("Delay_For_Close_Stop", 7);
            BusStopFlag = true;
        }
        if (other.tag == "DestinationPoint" && endFlag == false)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            flag_Of_Level_Compel = true;
            // j = 5 selects the all-passenger drop-off, and with flag_Of_Level_Compel set the
            // level completes at 2 + 1 + 10 = 13 seconds after this contact.
            j = 5;
                  Invoke("Delay_at_Destination", 2f);
            endFlag = true;
        }
        if (other.tag == "DestinationPointSecond" && endFlagSecond == false)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            j =2;
            Invoke("Delay_at_Destination", 2f);
            CharatorManager.instance.Point3.SetActive(true);
            StopPointTwo.SetActive(true);
            endFlagSecond = true;
        }
        if (other.tag == "DestinationPointThird" && endFlagThird == false)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            j = 3;
            Invoke("Delay_at_Destination", 2f);
            CharatorManager.instance.Point4.SetActive(true);
            StopPointThree.SetActive(true);
            endFlagThird = true;
        }
        if (other.tag == "DestinationPointOne" && endFlagOne == false)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            j = 4;
            flag_Of_Level_Compel = true;
            Invoke("Delay_at_Destination", 2f);
            endFlagOne = true;
        }
        if (other.tag == "BusStop1" && BusStopFlag1 == false)
        {
            DoorAnim.enabled = true;
            i = 1;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CharatorManager.instance.CameraStopPointOne.SetActive(true);
            Invoke("Delay_get_charactor_function", 1f);
            CharatorManager.instance.camera_see_delay();
            CharatorManager.instance.Point2.SetActive(true);
            Invoke("Delay_For_Close_Stop", 7);
            BusStopFlag1 = true;
        }
        if (other.tag == "BusStop2" && BusStopFlag2 == false)
        {
            // BusStop2 and BusStop3 load the DoorOpen controller directly, whereas BusStop and
            // BusStop1 only enable the animator.
            DoorAnim.runtimeAnimatorController = DoorOpen;
            i = 2;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CharatorManager.instance.CameraStopPointTwo.SetActive(true);
            Invoke("Delay_get_charactor_function", 1f);
            CharatorManager.instance.camera_see_delay();
            CharatorManager.instance.Point3.SetActive(true);
            Invoke("Delay_For_Close_Stop", 7);
            BusStopFlag2 = true;
        }
        if (other.tag == "BusStop3" && BusStopFlag3 == false)
        {
            DoorAnim.runtimeAnimatorController = DoorOpen;
            i = 3;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CharatorManager.instance.CameraStopPointThree.SetActive(true);
            Invoke("Delay_get_charactor_function", 1f);
            CharatorManager.instance.camera_see_delay();
            CharatorManager.instance.Point4.SetActive(true);
            Invoke("Delay_For_Close_Stop", 7);
            BusStopFlag3 = true;
        }
    }

    


    void Delay_Advice()
    {
        AdvicePanel.SetActive(false);
    }
    void Delay_get_charactor_function()
    {
        CharatorManager.instance.Walk_And_Idle_Of_Buy_From_Start();
        Invoke("Delay_DoorClosed", 7);
    }
    void Delay_DoorClosed()
    {
        DoorAnim.runtimeAnimatorController = DoorClose;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// The animator is enabled before the controller swap, so the door plays DoorOpen even if the
    /// animator was still disabled.
    /// </summary>
    void Delay_at_Destination()
    {
         
        DoorAnim.enabled = true;
        DoorAnim.runtimeAnimatorController = DoorOpen;
        Invoke("Delay_for_calling", 1f);
    }
    /// <summary>
    /// The door close is scheduled six seconds out before the passengers are released. j == 5
    /// releases all three. j == 2, 3 or 4 releases one each, and j == 4 and 5 also end the level
    /// when flag_Of_Level_Compel is set.
    /// </summary>
    void Delay_for_calling()
    {
        Invoke("Delay_DoorClosed", 6);
        if (j == 5)
        {
            CharatorManager.instance.Walk_And_Idle_Of_Buy_to_Destination();
            if (flag_Of_Level_Compel)
            {
                Invoke("DelayForLevelCompelete", 10f);
            }
        }
        if(j==2||j==3)
        {
            CharatorManager.instance.Destination_One_Two_Three();
        }
        if (j == 4)
        {
            CharatorManager.instance.Destination_One_Two_Three();
            if (flag_Of_Level_Compel)
            {
                Invoke("DelayForLevelCompelete", 10f);
            }
        }
    }
    void DelayForLevelCompelete()
    {
        GameManager.instance.LevelComplete_Method();
    }

    /// <summary>
    /// After a pickup, shows the next stop and the character waiting there: i == 1 reveals stop two
    /// with CharactorObject[1], and i == 2 reveals stop three with CharactorObject[2]. i == 3
    /// reveals nothing.
    /// </summary>
    void Delay_For_Close_Stop()
    {
        if (i == 1)
        {
            StopPointTwo.SetActive(true);
            CharatorManager.instance.CharactorObject[1].SetActive(true);
        }
        if (i == 2)
        {
            StopPointThree.SetActive(true);
            CharatorManager.instance.CharactorObject[2].SetActive(true);
        }
    }
}
