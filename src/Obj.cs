/*
 * Component that holds a single name string for its object.
 */
using UnityEngine;

public class Obj : MonoBehaviour
{
    public string objName;
}
