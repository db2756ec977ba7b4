/*
 * Holds one float capacity; the scene builder starts it at 40.
 */
using UnityEngine;

public class Battery : MonoBehaviour
{
    public float Capacity;
}
