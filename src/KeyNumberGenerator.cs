/*
 * At start, picks one of seven panels at random, shows only that panel and sets the matching
 * four-digit number as the keypad's access code.
 */
using UnityEngine;


public class KeyNumberGenerator : MonoBehaviour
{
    public Keypad keypad;
    public GameObject number1473;
    public GameObject number2174;
    public GameObject number3786;
    public GameObject number4996;
    public GameObject number5934;
    public GameObject number6279;
    public GameObject number9666;

    private int randCount;

    void Start()
    {
        // Integer Random.Range excludes the upper bound, so randCount is 0 to 6, one value per
        // panel.
        randCount = Random.Range(0, 7);

        // All panels are hidden first so that only the chosen one stays visible after StartPanel.
        number1473.SetActive(false);
        number2174.SetActive(false);
        number3786.SetActive(false);
        number4996.SetActive(false);
        number5934.SetActive(false);
        number6279.SetActive(false);
        number9666.SetActive(false);

        StartPanel();
    }

    private void StartPanel()
    {
        // Each branch pairs a panel with the number in its field name; for example randCount 3
        // activates number4996 and sets AccessCode to 4996.
        if (randCount == 0)
        {
            number1473.SetActive(true);
            keypad.AccessCode = 1473;
        }
        if (randCount == 1)
        {
            number2174.SetActive(true);
            keypad.AccessCode = 2174;
        }
        if (randCount == 2)
        {
            number3786.SetActive(true);
            keypad.AccessCode = 3786;
        }
        if (randCount == 3)
        {
            number4996.SetActive(true);
            keypad.AccessCode = 4996;
        }
        if (randCount == 4)
        {
            number5934.SetActive(true);
            keypad.AccessCode = 5934;
        }
        if (randCount == 5)
        {
            number6279.SetActive(true);
            keypad.AccessCode = 6279;
        }
        if (randCount == 6)
        {
            number9666.SetActive(true);
            keypad.AccessCode = 9666;
        }
    }
}
