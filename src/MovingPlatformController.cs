/*
 * Returns the boarding points of the first MovingPlatformBoardingPosition found under this object.
 */
using UnityEngine;

public class MovingPlatformController : MonoBehaviour {

    public BoardingPlatformController[] getBPlist()
    {
        return GetComponentInChildren<MovingPlatformBoardingPosition>().getListBP();
    }
}
