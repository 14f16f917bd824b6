/*
 * Starts the fight on a validate press, setting Cursor.foe before loading the Fight scene that
 * reads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Interactions : MonoBehaviour
{
    public GameObject foe;
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(Controls.validate))
        {
            startFight();
        }
    }

    void startFight()
    {
        Cursor.foe = Foe.foes["bijoutière"];
        SceneManager.LoadScene("Fight");
    }

}
