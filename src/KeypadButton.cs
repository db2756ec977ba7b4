/*
 * Passes its fixed digit to the linked keypad when used.
 */
using UnityEngine;

public class KeypadButton : MonoBehaviour
{
    public int digit;
    public Keypad keypad;

    public void UseObject()
    {
        keypad.EnterDigit(digit);
    }
}
