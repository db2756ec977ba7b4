/*
 * Collects digits one at a time. On the fourth, it compares the number with AccessCode, unlocks
 * the door and plays a sound on a match, then clears the entry.
 */
using UnityEngine;

public class Keypad : MonoBehaviour
{
    public int AccessCode;
    public Door door;
    string entered = string.Empty;

    public void EnterDigit(int digit)
    {
        entered += digit;
        if (entered.Length == 4)
        {
            // int.Parse drops leading zeros: "0042" equals an AccessCode of 42.
            if (int.Parse(entered) == AccessCode)
            {
                door.locked = false;
                AudioManager.Instance.PlaySound(AudioManager.Instance.keyUnlock, 1f, 0f);
            }
            else
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.doorLocked, 1f, 0f);
            }
            entered = string.Empty;
        }
    }
}
