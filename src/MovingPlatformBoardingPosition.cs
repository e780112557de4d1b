/*
 * Lists the boarding points under this object; MovingPlatform uses this list as its patrol order.
 */
using UnityEngine;

public class MovingPlatformBoardingPosition : MonoBehaviour {

    public BoardingPlatformController[] getListBP()
    {
        return GetComponentsInChildren<BoardingPlatformController>();
    }
}
