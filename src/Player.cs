/*
 * Holds a player's stats plus the shared name-keyed roster and turn order; damage is divided by
 * defense, rounding down.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    public string playerName;
    public int attack;
    public int defense;
    public int hp;
    
    public static Dictionary<string, Player> players = new Dictionary<string, Player>();
    public static List<string> playerOrder;

    public void takeDamages(int damages)
    {
        hp -= damages / defense;
    }
}
