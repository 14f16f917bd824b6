/*
 * Holds a foe's stats and a shared name-keyed table of foes; damage is divided by defense using
 * integer division.
 */
using System.Collections.Generic;
using UnityEngine;

public class Foe
{
    public string foeName;
    public int attack;
    public int defense;
    public int hp;
    public bool isSeducted;
    public bool isBelittled;

    public void takeDamages(int damages)
    {
        hp -= damages / defense;
    }

    public static Dictionary<string, Foe> foes = new Dictionary<string, Foe>();
}
