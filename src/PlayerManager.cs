/*
 * Fills Player.players and the turn order on the first Awake only; the static roster survives
 * scene loads, so later loads keep current HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    
    private void Awake()
    {
        var players = Player.players;
        
        if (players.Count == 0)
        {
            Player mushi = new Player();
            mushi.playerName = "Mushi";
            mushi.hp = 100;
            mushi.attack = 4;
            mushi.defense = 6;
            players[mushi.playerName] = mushi;

            Player kabuto = new Player();
            kabuto.hp = 100;
            kabuto.attack = 6;
            kabuto.defense = 4;
            kabuto.playerName = "Kabuto";
            players[kabuto.playerName] = kabuto;
            
            // Sets the turn order and the order of the HP labels; the names must match the roster
            // keys.
            Player.playerOrder = new List<string>{"Mushi", "Kabuto"};
        }
    }

}
