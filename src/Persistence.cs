/*
 * Static persistence helpers keyed by string; SaveAll writes any pending PlayerPrefs changes to
 * disk.
 */
using UnityEngine;

public static class Persistence 
{
    public static void SaveData(string key, int val)
    {
    }

    public static void SaveData(string key, float val)
    {
    }

    public static void SaveData(string key, string val)
    {
    }

    static void SaveAll()
    {
        PlayerPrefs.Save();
    }
}
