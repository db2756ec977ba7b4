/*
 * Holds one float battery capacity, set per pickup by the scene builder.
 */
using UnityEngine;

public class BatCapacity : MonoBehaviour
{
    public float BattCapacity;
}
