/*
 * Maps each fighter's name to skill names and runs a skill by reflection. Use strips spaces and
 * hyphens from the name, so "Knife throw" calls Knifethrow and "Perce-oreille" calls Perceoreille,
 * then invokes that static non-public method. The target foe is passed through the static field
 * foe. Foe skills pick a random player from playerOrder, and several skills set
 * FightSceneManager.isDialogue and queue lines for it to show.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skills
{
    public static Dictionary<string, string[]> skills = new Dictionary<string, string[]>
    {
        {"Mushi", new string[]{"Seduction", "Bondage", "Swarm of Hoplia Coerulea", "Belittling"}},
        {"Kabuto", new string[]{"Knife throw", "Knock out", "Shoots", "Firecracker"}},
        {"souffleuse de verre", new string[]{"Graphites"}},
        {"bijoutière", new string[]{"La parure", "Perce-oreille"}}
    };

    /// <summary>
    /// Set on every Use call and read by player skills; foe skills ignore it, so it may be null for
    /// them.
    /// </summary>
    static private Foe foe;
    
    public static void Use(string skillName, Foe _foe)
    {
        foe = _foe;
        
        string functionName = skillName.Replace(" ", "");
        functionName = functionName.Replace("-", "");
        typeof(Skills).GetMethod(functionName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
    }

    /// <summary>
    /// Applies once per foe; multiplying before dividing keeps 5 * 3 / 4 = 3 in integers.
    /// </summary>
    static void Seduction()
    {
        if (foe.isSeducted)
        {
            return;
        }

        foe.isSeducted = true;
        foe.attack *= 3;
        foe.attack /= 4;
    }

    static void Bondage()
    {
        // Mushi's attack 4 * 5 = 20, divided by defense 5, takes 4 HP.
        foe.takeDamages(Player.players["Mushi"].attack * 5);
    }
    
    static void SwarmofHopliaCoerulea()
    {
        Debug.Log("c");
    }

    static void Belittling()
    {
        if (foe.isBelittled)
        {
            return;
        }
        
        foe.isBelittled = true;
        // After this, Knife throw deals 60 / 3 = 20 instead of 60 / 5 = 12.
        foe.defense *= 3;
        foe.defense /= 4;
    }
    
    static void Knifethrow()
    {
        foe.takeDamages(Player.players["Kabuto"].attack * 10);
    }

    static void Knockout()
    {
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Not Implemented Yet");
    }

    static void Shoots()
    {
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Not Implemented Yet");
    }

    static void Firecracker()
    {
        foe.takeDamages(Player.players["Kabuto"].attack * 15);
    }

    static void Graphites()
    {
        // Random.Range with ints excludes the upper bound, so any player index can be chosen.
        int index = Random.Range(0, Player.players.Count);
        
        // Damage uses the "souffleuse de verre" table entry: 5 * 10 = 50 takes 8 HP against
        // defense 6 and 12 HP against defense 4.
        Player.players[Player.playerOrder[index]].takeDamages(Foe.foes["souffleuse de verre"].attack * 10);
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Souffleuse de verre : utilise \"Graphites\"");
        FightSceneManager.dialogueTexts.Enqueue("Souffleuse de verre : Sculpter vos corps est un art sanglant.");
        FightSceneManager.dialogueTexts.Enqueue("Mushi : Désolé mais je préfère quand le verre est en tesson, c'est plus tranchant.");
        FightSceneManager.dialogueTexts.Enqueue("Kabuto : Vous faites des bouteilles que les ivrognes remplissent de leur pisse.");
    }

    static void Laparure()
    {
        int index = Random.Range(0, Player.players.Count);
        
        // This is the same object as Cursor.foe when the fight began from the table, so Seduction
        // lowers the damage here to 3 * 10 / 6 = 5.
        Player.players[Player.playerOrder[index]].takeDamages(Foe.foes["bijoutière"].attack * 10);
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : utilise \"La parure\"");
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : Cela vous va à ravir ! Je vous la cède seulement pour une dette à vie, Madame Loisel.");
    }

    static void Perceoreille()
    {
        int index = Random.Range(0, Player.players.Count);
        
        Player.players[Player.playerOrder[index]].takeDamages(Foe.foes["bijoutière"].attack * 10);
        FightSceneManager.isDialogue = true;
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : utilise \"Perce-oreille\"");
        FightSceneManager.dialogueTexts.Enqueue("Bijoutière : Piercings, écarteurs, boucles d’oreilles, vous n’avez jamais assez de trous pour faire vos cochonneries.");
        FightSceneManager.dialogueTexts.Enqueue("Mushi : Je n’ai pas besoin de vos diamants pour briller tout en résistant à vos attaques.");
        FightSceneManager.dialogueTexts.Enqueue("Kabuto : Votre superficialité est-elle une caractéristique de votre classe sociale ?");
    }
}
