/*
 * Maps each player to item names, and runs an item by calling the static non-public method whose
 * name is the item name without spaces.
 */
using System.Collections.Generic;
using UnityEngine;

public class Items
{

    public static Dictionary<string, string[]> items = new Dictionary<string, string[]>
    {
        {"Mushi", new string[]{"Item1"}},
        {"Kabuto", new string[]{}}
    };

    public static void Use(string itemName)
    {
        string functionName = itemName.Replace(" ", "");
        typeof(Items).GetMethod(functionName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
    }

    static void Item1()
    {
        Debug.Log("a");
    }
}
