using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    
    private void Awake()
    {
        var players = Player.players;
        
        // Seeded once; static state persists across scene loads, so HP carries over.
        if (players.Count == 0)
        {
            Player rtd = new Player();
            rtd.playerName = "Mushi";
            rtd.hp = 100;
            rtd.attack = 4;
            rtd.defense = 6;
            players[rtd.playerName] = rtd;

            Player kabz = new Player();
            kabz.hp = 100;
            kabz.attack = 6;
            kabz.defense = 4;
            kabz.playerName = "Kabuto";
            players[kabz.playerName] = kabz;
            
            // Set only on first seeding; the list is null until this Awake runs.
            Player.playerOrder = new List<string>{"Mushi", "Kabuto"};
        }
    }

}
