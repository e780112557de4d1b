/*
 * Returns this object's own transform first, then every descendant's.
 */
using UnityEngine;

public class ListPos : MonoBehaviour
{
    public Transform[] GetListPos()
    {
        Transform[] transformList = GetComponentsInChildren<Transform>();
        return transformList;
    }
}
