/*
 * Shows and hides the fight scene's menus and plays queued dialogue lines. Skills set isDialogue
 * and enqueue text; Update then hides the player name and shows the first line once the box is
 * empty, then the next line on each validate press. When the queue is empty, one more press
 * restores the fight menu and clears isDialogue. Start must run before anything enqueues, because
 * it creates the queue and finds the foe sprite and dialogue objects by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FightSceneManager : MonoBehaviour
{

    public GameObject fightMenu;
    
    public static SpriteRenderer foeSprite;
    
    public static Text dialogue;
    
    public GameObject dropdownMenu;
    
    public GameObject playerName;

    public static Queue<string> dialogueTexts;
    public static bool isDialogue;

    // Start is called before the first frame update
    void Start()
    {
        foeSprite = GameObject.Find("Foe").GetComponent<SpriteRenderer>();
        changeFoeSprite();
        
        dialogue = GameObject.Find("Dialogue").GetComponent<Text>();
        dialogueTexts = new Queue<string>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isDialogue)
        {
            playerName.SetActive(false);
            Dialogue();
        }
    }

    public void ShowDropdown()
    {
        fightMenu.SetActive(false);
        dropdownMenu.SetActive(true);
    }

    public void backToFightMenu()
    {
        playerName.SetActive(true);
        // Clearing the text lets the next batch of dialogue start at once, since Dialogue shows a
        // line whenever the box is empty.
        dialogue.text = "";
        dropdownMenu.SetActive(false);
        fightMenu.SetActive(true);
    }

    public static void changeFoeSprite()
    {
        foeSprite.sprite = Resources.Load<Sprite>("Sprites/Foe/" + Cursor.foe.foeName);
    }

    private void Dialogue()
    {
        if (dialogueTexts.Count == 0)
        {
            if (Input.GetKeyDown(Controls.validate))
            {
                backToFightMenu();
                isDialogue = false;
            }
        }

        else
        {
            if (dialogue.text == "")
            {
                fightMenu.SetActive(false);
                dropdownMenu.SetActive(false);
                
                message();
            }

            else
            {
                if (Input.GetKeyDown(Controls.validate))
                {
                    message();
                }
            }
        }
    }

    public void message()
    {
        dialogue.text = dialogueTexts.Dequeue();
    }
    
}
