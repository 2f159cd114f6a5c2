/*
 * Holds the player's money, level, bit flags and lifetime stats. The first instance loads them
 * from PlayerPrefs in Awake and survives scene loads, and later copies destroy themselves. Getters
 * and setters change only the values in memory. Save writes every value back to PlayerPrefs, and
 * it also runs on application quit. IsFlagged and OnFlag are bit helpers for int flag fields.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// The surviving instance, set only by the first Awake to run.
    /// </summary>
    private static PlayerData instance;

    int money;
    int level;
    
    /// <summary>
    /// Each flag is a single int, so it can hold up to 32 bits.
    /// </summary>
    int boughtFlag;
    int promoFlag;
    int equippedId;

    int enemiesDefeated;
    int moneyCollected;
    int supersUsed;
    int itemsBought;
    int punches;
    int overallPlayTime;

    [SerializeField]
    bool resetOnPlay;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
            print("Player Data Initialize");

            // Clears every saved pref before loading, so each value below falls back to its
            // default, such as 500 money.
            if(resetOnPlay)
                PlayerPrefs.DeleteAll();

            //GetPrefs
            money = PlayerPrefs.GetInt("money", 500);
            level = PlayerPrefs.GetInt("level", 0);
            boughtFlag = PlayerPrefs.GetInt("boughtFlag", 0);
            equippedId = PlayerPrefs.GetInt("equippedId", -1);
            promoFlag = PlayerPrefs.GetInt("promoFlag", 0);

            enemiesDefeated = PlayerPrefs.GetInt("enemiesDefeated", 0);
            moneyCollected = PlayerPrefs.GetInt("moneyCollected", 0);
            supersUsed = PlayerPrefs.GetInt("supersUsed", 0);
            itemsBought = PlayerPrefs.GetInt("itemsBought", 0);
            punches = PlayerPrefs.GetInt("punches", 0);
            overallPlayTime = PlayerPrefs.GetInt("overallPlayTime", 0);
        }
        else
        {
            print("PlayerData already exist");
            // Destroys the whole GameObject, not just this component, so a duplicate placed in a
            // later scene goes away.
            Destroy(gameObject);
        }
    }

    void OnApplicationQuit()
    {
        print("Saving On Quit");
        Save();
    }

    /// <summary>
    /// Writes every field. Changes made through the setters stay only in memory until Save runs.
    /// </summary>
    public void Save()
    {
        print("Saving...");

        //Set Prefs
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("boughtFlag", boughtFlag);
        PlayerPrefs.SetInt("equippedId", equippedId);
        PlayerPrefs.SetInt("promoFlag", promoFlag);

        PlayerPrefs.SetInt("enemiesDefeated", enemiesDefeated);
        PlayerPrefs.SetInt("moneyCollected", moneyCollected);
        PlayerPrefs.SetInt("supersUsed", supersUsed);
        PlayerPrefs.SetInt("itemsBought", itemsBought);
        PlayerPrefs.SetInt("punches", punches);
        PlayerPrefs.SetInt("overallPlayTime", overallPlayTime);
        PlayerPrefs.Save();
    }

    public int GetMoney()
    {
        return money;
    }

    public int GetBoughtFlag()
    {
        return boughtFlag;
    }

    public int GetPromoFlag()
    {
        return promoFlag;
    }

    public int GetEquippedId()
    {
        return equippedId;
    }

    public int GetEnemiesDefeated()
    {
        return enemiesDefeated;
    }

    public int GetMoneyCollected()
    {
        return moneyCollected;
    }

    public int GetSupersUsed()
    {
        return supersUsed;
    }

    public int GetItemsBought()
    {
        return itemsBought;
    }

    public int GetPunches()
    {
        return punches;
    }

    public int GetOverallPlayTime()
    {
        return overallPlayTime;
    }

    public void SetMoney(int i)
    {
        money = i;
    }

    public void SetBoughtFlag(int i)
    {
        boughtFlag = i;
    }

    public void SetPromoFlag(int i)
    {
        promoFlag = i;
    }

    public void SetEquippedId(int i)
    {
        equippedId = i;
    }

    public void SetPunches(int i)
    {
        punches = i;
    }

    public void SetMoneyCollected(int i)
    {
        moneyCollected = i;
    }

    public void SetOverallPlayTime(int i)
    {
        overallPlayTime = i;
    }

    public void SetItemsBought(int i)
    {
        itemsBought = i;
    }

    public void SetSupersUsed(int i)
    {
        supersUsed = i;
    }

    public void SetEnemiesDefeated(int i)
    {
        enemiesDefeated = i;
    }

    /// <summary>
    /// Example: flag 5 (binary 101) with i 2 tests 1 &lt;&lt; 2 = 4, and 5 &amp; 4 = 4, so the
    /// result is true. C# masks the shift count to its low five bits, so an i of 32 acts like 0.
    /// </summary>
    public static bool IsFlagged(int flag, int i)
    {
        return ((flag & (1 << i)) != 0);
    }

    /// <summary>
    /// Sets bit i through ref and leaves the other bits as they are; for example, flag 1 with i 3
    /// becomes 9.
    /// </summary>
    public static void OnFlag(ref int flag, int i)
    {
        flag = flag | (1 << (i));
    }
}
