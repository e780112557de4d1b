/*
 * Spot subclass with no members of its own, so it behaves as Spot.
 */
using UnityEngine;

public class FixedSpot : Spot
{
    
}
