// Stand-ins for two assets that can't be had here: the car controller (RCCCarControllerV2),
// holding only the steering flags that src/ sets, and DOTween, whose namespace src/ imports
// without calling anything in it.
using UnityEngine;

public class RCCCarControllerV2 : Behaviour
{
    public bool steeringWheelControl, useAccelerometerForSteer;
}

namespace DG.Tweening
{
}
