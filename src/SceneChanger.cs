using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (SceneManager.GetActiveScene().name == "Market")
            {
                Cursor.foe = Foe.foes["bijoutière"];
                SceneManager.LoadScene("Fight");
            }
            // Not else-if, but LoadScene completes later so the active name is still Market here
            // and only one branch runs.
            if (SceneManager.GetActiveScene().name == "Fight")
            {
                SceneManager.LoadScene("Market");
            }
        }
    }
}
