using UnityEngine;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Shared key bindings read by movement, menus and dialogue; changing one here changes it
    /// everywhere, since every script reads these statics.
    /// </summary>
    public static KeyCode right = KeyCode.RightArrow;
    public static KeyCode left = KeyCode.LeftArrow;
    public static KeyCode up = KeyCode.UpArrow;    
    public static KeyCode down = KeyCode.DownArrow;
    public static KeyCode validate = KeyCode.Return;
    public static KeyCode cancel = KeyCode.Backspace;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
