/*
 * Writes the PlayerData money to a text label with a thousands comma; Refresh must be called again
 * after the money changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyToUi : MonoBehaviour
{
    [SerializeField]
    Text txtMoney;

    PlayerData playerData;
    string s;

    void Start()
    {
        playerData = FindObjectOfType<PlayerData>();
        Refresh();
    }

    public void Refresh()
    {
        int m = playerData.GetMoney();

        s = string.Empty;

        // Example: 1005 gives "1", then ",", then 5 padded to "005", so the label shows "1,005".
        if (m > 999)
        {
            s += (m / 1000).ToString();
            s += ",";
            s += ((m % 1000).ToString().PadLeft(3, '0'));
        }
        else
        {
            s += (m % 1000).ToString();
        }

        txtMoney.text = s;
    }

}
