/*
 * Runs the turn-based fight menu. A cursor object moves between fixed positions, reads the control
 * keys each frame and passes the chosen skills and items to Skills.Use and Items.Use. In MENU
 * state it picks Attack or Items and fills a three-row dropdown from the current player's list. In
 * ATTACK or ITEMS state it scrolls that list and applies the choice. Players act in
 * Player.playerOrder, then foeTurn runs one random foe skill and the round restarts at the first
 * player; while FightSceneManager.isDialogue is set, the cursor parks by the dialogue box and
 * takes no input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Cursor : MonoBehaviour
{
    public enum State
    {
        MENU,
        ATTACK,
        ITEMS
    }
    
    /// <summary>
    /// Static so other scripts can read it; Start and backToMenu set it back to MENU.
    /// </summary>
    public static State state;
    public static GameObject options;
    
    /// <summary>
    /// Named cursor positions, built in Start from the object's starting position; every value
    /// given to position must be one of these keys or the lookup throws.
    /// </summary>
    private Dictionary<string, Vector3> positions = new Dictionary<string, Vector3>();
    private string position;
    
    public FightSceneManager fightSceneManager;
    
    /// <summary>
    /// The whole list being browsed, of which the three dropdown texts show a window.
    /// </summary>
    private string[] dropDownContent;
    /// <summary>
    /// Index into dropDownContent of the highlighted entry, while the digit at the end of position
    /// (1 to 3) gives the visible row it sits in.
    /// </summary>
    private int dropDownIndex;
    public Text[] dropDownTexts;
    public GameObject[] dropDownArrows;
    
    public Text playerName;
    /// <summary>
    /// Index into Player.playerOrder of the player whose turn it is.
    /// </summary>
    private int playerIndex;

    /// <summary>
    /// Set before the Fight scene loads, for example by Interactions.startFight, and also read by
    /// FightSceneManager to load the foe sprite.
    /// </summary>
    public static Foe foe;

    public GameObject dialogue;

    public Text foeHp;
    public Text[] playersHp;

    // Start is called before the first frame update
    void Start()
    {
        position = "Attack";
        playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;
        
        state = State.MENU;
        
        float x = transform.position.x;
        float y = transform.position.y;
        
        positions.Add("Attack", new Vector3(x, y, -2));
        positions.Add("Items", new Vector3(x + 1.79f, y, -2));

        // The three dropdown rows sit 0.2 units apart going down, with Dropdown1 sharing the
        // Attack spot.
        positions.Add("Dropdown1", new Vector3(x, y, -2));
        positions.Add("Dropdown2", new Vector3(x, y - 0.2f, -2));
        positions.Add("Dropdown3", new Vector3(x, y - 0.4f, -2));

        // The dialogue spot is a fixed world position, not relative to the starting point.
        positions.Add("Dialogue", new Vector3(1.355f, -0.7f, -2));
    }

    // Update is called once per frame
    void Update()
    {
        // During dialogue no menu input is read and HP labels are not refreshed until it ends.
        if (FightSceneManager.isDialogue)
        {
            transform.position = positions["Dialogue"];
            return;
        }

        transform.position = positions[position];
        
        if (state == State.MENU)
        {
            Menu();
        }
        else if (state == State.ATTACK || state == State.ITEMS)
        {
            Dropdown();
        }

        updateHp();
    }

    private void Menu()
    {
        if (Input.GetKeyDown(Controls.right))
        {
            position = "Items";
            transform.position = positions[position];
        }
        
        if (Input.GetKeyDown(Controls.left))
        {
            position = "Attack";
            transform.position = positions[position];
        }
        
        if (Input.GetKeyDown(Controls.validate))
        {
            if (position == "Attack")
            {
                // The player's name text doubles as the key into Skills.skills and Items.items, so
                // it must match those keys exactly.
                dropDownContent = Skills.skills[playerName.text];
                state = State.ATTACK;
            }

            else if (position == "Items")
            {
                dropDownContent = Items.items[playerName.text];
                state = State.ITEMS;
            }

            // Rows past the end of the list are blanked; a one-item list shows it in row 0 and
            // empties rows 1 and 2.
            if (dropDownContent.Length != 0)
            {
                dropDownTexts[0].text = dropDownContent[0];
            }

            else
            {
                dropDownTexts[0].text = "";
            }

            if (dropDownContent.Length > 1)
            {
                dropDownTexts[1].text = dropDownContent[1];
            }
            
            else
            {
                dropDownTexts[1].text = "";
            }

            if (dropDownContent.Length > 2)
            {
                dropDownTexts[2].text = dropDownContent[2];
            }
            
            else
            {
                dropDownTexts[2].text = "";
            }

            dropDownIndex = 0;
            fightSceneManager.ShowDropdown();
            
            // Selection always restarts at the first entry in the top row.
            position = "Dropdown1";
            transform.position = positions[position];
        }
    }

    private void Dropdown()
    {
        if (Input.GetKeyDown(Controls.up) && dropDownIndex > 0)
        {
            dropDownIndex--;

            // In the top row, moving up scrolls the window instead of the cursor: when the index
            // goes from 2 to 1, the rows show entries 1, 2 and 3.
            if (position == "Dropdown1")
            {
                dropDownTexts[0].text = dropDownContent[dropDownIndex];
                dropDownTexts[1].text = dropDownContent[dropDownIndex + 1];
                dropDownTexts[2].text = dropDownContent[dropDownIndex + 2];
            }

            else
            {
                // The last character is the row digit, and subtracting 48 (the code of '0') turns
                // it into a number, so "Dropdown2" gives 50 - 48 - 1 = 1 and the position becomes
                // "Dropdown1".
                position = "Dropdown" + (position[position.Length - 1] - 48 - 1);
                transform.position = positions[position];
            }
        }

        if (Input.GetKeyDown(Controls.down) && dropDownIndex < dropDownContent.Length - 1)
        {
            dropDownIndex++;
            
            // In the bottom row, moving down scrolls instead: when the index reaches 3, the rows
            // show entries 1, 2 and 3.
            if (position == "Dropdown3")
            {
                dropDownTexts[0].text = dropDownContent[dropDownIndex - 2];
                dropDownTexts[1].text = dropDownContent[dropDownIndex - 1];
                dropDownTexts[2].text = dropDownContent[dropDownIndex];
            }
            
            else
            {
                position = "Dropdown" + (position[position.Length - 1] - 48 + 1);
                transform.position = positions[position];
            }
        }
        
        // dropDownIndex minus (row - 1) is the list index shown in the top row, and the up arrow
        // shows when entries lie above it; index 3 in row 3 gives a top of 1.
        if (dropDownIndex - (position[position.Length - 1] - 48 - 1) > 0)
        {
            dropDownArrows[0].SetActive(true);
        }
        
        else
        {
            dropDownArrows[0].SetActive(false);
        }

        // The down arrow shows when more than three entries remain from the top row on; with four
        // skills and a top of 1, the test 1 < 1 fails and the arrow hides.
        if (dropDownIndex - (position[position.Length - 1] - 48 - 1) < dropDownContent.Length - 3)
        {
            dropDownArrows[1].SetActive(true);
        }
        
        else
        {
            dropDownArrows[1].SetActive(false);
        }
        
        // An empty list has nothing to use, so validate waits for cancel.
        if (Input.GetKeyDown(Controls.validate) && dropDownContent.Length != 0)
        {
            if (state == State.ATTACK)
            {
                Skills.Use(dropDownContent[dropDownIndex], foe);
            }

            if (state == State.ITEMS)
            {
                Items.Use(dropDownContent[dropDownIndex]);
            }

            // Each player acts once per round, and after the last one in order the foe acts.
            if (playerIndex < Player.players.Count - 1)
            {
                playerIndex++;
                playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;
                backToMenu();
            }

            else
            {
                foeTurn();
            }
        }
        
        // GetKey is true on every frame the key is held, not only on the press.
        if (Input.GetKey(Controls.cancel))
        {
            backToMenu();
        }
    }

    private void backToMenu()
    {
        fightSceneManager.backToFightMenu();        
        position = "Attack";
        transform.position = positions[position];
        state = State.MENU;
    }

    /// <summary>
    /// Foe skills choose their own targets, so null is passed as the foe; Random.Range with ints
    /// excludes the upper bound, so any entry of the list can be chosen.
    /// </summary>
    private void foeTurn()
    {
        string[] skills = Skills.skills[foe.foeName];
        Skills.Use(skills[Random.Range(0, skills.Length)], null);

        playerIndex = 0;
        playerName.text = Player.players[Player.playerOrder[playerIndex]].playerName;

        backToMenu();
    }

    private void updateHp()
    {
        foeHp.text = foe.hp.ToString();

        // HP labels follow playerOrder, so playersHp needs at least as many entries as there are
        // players.
        for (int i = 0; i < Player.players.Count; i++)
        {
            playersHp[i].text = Player.players[Player.playerOrder[i]].hp.ToString();
        }
    }
}
