/*
 * Slides this object on local Y between its start position and a point openValue away, at 0.1
 * units per second while open or close is set and locked is clear.
 */
using UnityEngine;

public class Drawer : MonoBehaviour
{
    public float openValue = -0.6f;
    public bool open;
    public bool close;
    Vector3 openVector;
    Vector3 oldPos;
    public bool locked;

    void Start()
    {
        oldPos = transform.localPosition;
        // With the default of -0.6, the open point sits 0.6 units below the start; it is computed
        // once, so later changes to openValue have no effect.
        openVector = new Vector3(transform.localPosition.x, transform.localPosition.y + openValue, transform.localPosition.z);
    }
    void Update()
    {
        if (!locked) {
            if (close) {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, oldPos, Time.deltaTime * 1f * 0.1f);
            }
            if (open) {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, openVector, Time.deltaTime * 1 * 0.1f);
            }

        }
    }
}
