/*
 * Fills Foe.foes with two foes on the first Awake only; the table is static, so it keeps its
 * contents, stat changes included, across scene loads.
 */
using UnityEngine;

public class FoeManager : MonoBehaviour
{

    private void Awake()
    {
        var foes = Foe.foes;

        if (foes.Count == 0)
        {
            Foe souffleuse = new Foe();
            souffleuse.hp = 40;
            souffleuse.attack = 5;
            souffleuse.defense = 5;
            souffleuse.foeName = "souffleuse de verre";
            // The name key must match Skills.skills and the sprite file loaded from Sprites/Foe.
            foes[souffleuse.foeName] = souffleuse;
            
            Foe bijoutiere = new Foe();
            bijoutiere.hp = 40;
            bijoutiere.attack = 5;
            bijoutiere.defense = 5;
            bijoutiere.foeName = "bijoutière";
            foes[bijoutiere.foeName] = bijoutiere;
        }
    }
}
