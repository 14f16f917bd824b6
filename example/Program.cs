// Does the engine's part: makes the Market and Fight scenes as their scene files would, loads the Market,
// then runs one frame for each line typed, holding the keys that the line names.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main only forwards console input, so the real behaviour is split between Start, which runs one
/// frame with no keys, and Frame, which runs one frame per line read.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        // ReadLine gives null at end of input, which ends the loop; an empty line still runs a
        // frame, with no key held.
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            Frame(line);
        }
    }

    /// <summary>
    /// Both builders are registered before LoadScene, because LoadScene only records the name. The
    /// no-key Engine.Frame then applies it at the frame's end: it builds the Market and sends Awake
    /// and Start. The tests call this same method.
    /// </summary>
    public static void Start()
    {
        SceneManager.Register("Market", Market);
        SceneManager.Register("Fight", Fight);
        SceneManager.LoadScene("Market");
        Engine.Frame();
    }

    public static void Frame(string line)
    {
        // Tokens are split on spaces and empty ones dropped, so "RightArrow  UpArrow" holds two
        // keys and "" holds none. Each token must be an exact KeyCode name, or Enum.Parse throws.
        Engine.Frame(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Select(System.Enum.Parse<KeyCode>).ToArray());
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates. The setter stores
    /// them relative to the parent, and the child then moves with the parent.
    /// </summary>
    private static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    private static Text Label(string name, float x, float y, GameObject parent = null)
    {
        return Make(name, x, y, parent).AddComponent<Text>();
    }

    private static void Market()
    {
        GameObject player = Make("Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();

        // Below the body's box, so that it reaches into the platform and not into the body.
        GameObject groundCheck = Make("GroundCheck", 0, -0.6f, player);
        Collider2D feet = groundCheck.AddComponent<Collider2D>();
        feet.isTrigger = true;
        // With the player at y 0, the feet span y -0.65 to -0.55. Overlaps needs twice the centre
        // gap to be below the summed heights. For the platform: 0.4 * 2 = 0.8 < 1.1, so they
        // touch. For the player's own 1-unit box: 0.6 * 2 = 1.2 is not below 1.1, so they don't.
        feet.size = new Vector3(0.8f, 0.1f, 0);
        groundCheck.AddComponent<GroundCheck>();
        player.AddComponent<Movements>().groundCheck = groundCheck;

        GameObject platform = Make("Platform", 0, -1);
        // The stub's layer table puts "Platform" at index 8.
        platform.layer = LayerMask.NameToLayer("Platform");
        // The top edge is at y -0.5, exactly the bottom of the player's default 1-unit box at y 0.
        // The player therefore starts resting on it.
        platform.AddComponent<Collider2D>().size = new Vector3(20, 1, 0);

        Make("Camera", 0, 0).AddComponent<FollowPlayer>().player = player;

        GameObject bijoutiere = Make("bijoutière", 3, 0);
        bijoutiere.AddComponent<SpriteRenderer>();

        // Messages reach one object's scripts in the order they were added, so these five run in
        // this order every frame.
        GameObject market = Make("Market", 0, 0);
        market.AddComponent<Interactions>().foe = bijoutiere;
        market.AddComponent<SceneChanger>();
        market.AddComponent<Controls>();
        market.AddComponent<PlayerManager>();
        market.AddComponent<FoeManager>();
    }

    private static void Fight()
    {
        Make("Foe", 2, 1).AddComponent<SpriteRenderer>();
        GameObject dialogue = Label("Dialogue", 0, -1.5f).gameObject;

        GameObject fightMenu = Make("FightMenu", 0, -1.5f);
        Label("Attack", -1, -1.5f, fightMenu).text = "Attack";
        Label("Items", 0.79f, -1.5f, fightMenu).text = "Items";

        GameObject dropdownMenu = Make("DropdownMenu", 0, -1.5f);
        Text[] dropDownTexts = { Label("Slot1", -1, -1.5f, dropdownMenu), Label("Slot2", -1, -1.7f, dropdownMenu), Label("Slot3", -1, -1.9f, dropdownMenu) };
        GameObject[] dropDownArrows = { Make("ArrowUp", 0.5f, -1.4f, dropdownMenu), Make("ArrowDown", 0.5f, -2, dropdownMenu) };
        // While this is inactive, its slots and arrows are hidden as well. GameObject.Find returns
        // null for them until the menu is shown.
        dropdownMenu.SetActive(false);

        Text playerName = Label("PlayerName", -1, -1);
        Text foeHp = Label("FoeHp", 2, 0.3f);
        Text[] playersHp = { Label("MushiHp", -2, 0.3f), Label("KabutoHp", -1, 0.3f) };

        // Made before the FightSceneManager, so that the Return that closes a dialogue does not act in the menu too.
        Cursor cursor = Make("Cursor", -1.2f, -1.5f).AddComponent<Cursor>();
        // These fields are all set before any script runs, because Awake and Start are sent only
        // after the builder returns.
        FightSceneManager fightSceneManager = Make("FightSceneManager", 0, 0).AddComponent<FightSceneManager>();
        fightSceneManager.fightMenu = fightMenu;
        fightSceneManager.dropdownMenu = dropdownMenu;
        fightSceneManager.playerName = playerName.gameObject;

        cursor.fightSceneManager = fightSceneManager;
        cursor.dropDownTexts = dropDownTexts;
        cursor.dropDownArrows = dropDownArrows;
        cursor.playerName = playerName;
        cursor.foeHp = foeHp;
        cursor.playersHp = playersHp;
        cursor.dialogue = dialogue;

        Make("SceneChanger", 0, 0).AddComponent<SceneChanger>();
    }
}
