/*
 * Drives the game only through Program.Start and Program.Frame, the same entry points as the
 * console loop, and captures everything written to Console in a StringWriter. That includes the
 * renderer's change lines and any exception reports. Key helpers build on one another: Keys runs
 * raw frames, Press turns each key into a held frame and a released frame, and Skill and
 * SkipDialogue compose Presses into menu actions. Assertions read either visible objects through
 * GameObject.Find or the game's static collections directly. Tests share those statics and
 * Console.Out, so parallel runs are switched off for the assembly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the README's start does, from fresh statics, and types its keys one line a frame.
public class GameTests
{
    /// <summary>
    /// Lines and LastShown read only this writer. Anything written before SetOut in the constructor
    /// is not in it.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// The statics are cleared before Program.Start, because Start already builds the Market and
    /// runs its Awake and Start. Values left by another test would otherwise be visible to them.
    /// </summary>
    public GameTests()
    {
        Player.players.Clear();
        Foe.foes.Clear();
        Cursor.foe = null;
        FightSceneManager.isDialogue = false;
        System.Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// Each string is one frame, parsed as in Program.Frame.
    /// </summary>
    private static void Keys(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Frame(line);
        }
    }

    // Each key held for one frame, then released for one.
    private static void Press(params string[] keys)
    {
        // The released frame is what makes a repeated key count again. Press("Return", "Return")
        // runs four frames and gives two GetKeyDown hits; two Return frames in a row would give
        // only one.
        foreach (string key in keys)
        {
            Keys(key, "");
        }
    }

    /// <summary>
    /// This assumes the cursor is on the first fight-menu entry. Return opens the list, each
    /// DownArrow moves one slot, and the last Return uses the entry. Skill(2) is therefore Return,
    /// DownArrow, DownArrow, Return: eight frames.
    /// </summary>
    private static void Skill(int index)
    {
        Press("Return");
        for (int i = 0; i < index; i++)
        {
            Press("DownArrow");
        }
        Press("Return");
    }

    private static void SkipDialogue()
    {
        // The loop stops after ten presses even if the dialogue never ends, so a test cannot hang
        // here.
        for (int i = 0; i < 10 && FightSceneManager.isDialogue; i++)
        {
            Press("Return");
        }
    }

    // The foe's 50 raw damage on one hero, at random: Mushi -8 or Kabuto -12.
    private static void OneHeroHit()
    {
        (int, int) hp = (Player.players["Mushi"].hp, Player.players["Kabuto"].hp);
        // Comparing both hp values as one tuple also fails when both heroes, or neither, were hit.
        Assert.True(hp == (92, 100) || hp == (100, 88));
    }

    /// <summary>
    /// Find skips hidden objects, so this throws on a label that is not shown. It is used only
    /// where the label is visible.
    /// </summary>
    private static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    private static string[] Slots() => new[] { Shown("Slot1"), Shown("Slot2"), Shown("Slot3") };

    private static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// Output ends with a newline, so the last element is empty.
    /// </summary>
    private string[] Lines() => output.ToString().Split(System.Environment.NewLine);

    /// <summary>
    /// Render lines look like "[3] Player (0.08, 0.00, 0.00) isWalking=True". The space after the
    /// name keeps "] Player " from matching PlayerName lines.
    /// </summary>
    private string LastShown(string name) => Lines().Last(line => line.Contains("] " + name + " "));

    [Fact]
    public void WalkMovesThePlayerAndFlipsItGoingLeft()
    {
        // The leading empty frame is the first physics step after the Market is built. The scene
        // appears at the end of the Start frame, after that frame's physics, so the feet first
        // report the platform here.
        Keys("", "RightArrow", "RightArrow");
        Assert.Equal(0.08f, Position("Player").x, 3);
        Assert.Contains("isWalking=True", LastShown("Player"));
        Keys("LeftArrow");
        Assert.Equal(0.04f, Position("Player").x, 3);
        Assert.EndsWith("flipX", LastShown("Player"));
        Keys("", "");
        Assert.Equal(0.04f, Position("Player").x, 3);
        Assert.Contains("isWalking=False", LastShown("Player"));
    }

    [Fact]
    public void JumpGoesUpOnlyFromThePlatformAndLandsBack()
    {
        Keys("", "UpArrow", "", "");
        Assert.True(Position("Player").y > 0.2f);
        Assert.Contains("isJumping=True", LastShown("Player"));
        Keys(Enumerable.Repeat("", 10).ToArray());
        // This is read ten frames into the jump, while airborne.
        float velocity = GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.y;
        Keys("UpArrow");
        // A second UpArrow off the ground must add nothing. The velocity only drops, by 9.81 *
        // 0.02 ≈ 0.196 per frame.
        Assert.True(GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.y < velocity);
        Keys(Enumerable.Repeat("", 60).ToArray());
        // An exact match holds because landing snaps to ground top + half height - offset: -0.5 +
        // 0.5 - 0 = 0.
        Assert.Equal(0, Position("Player").y);
        Assert.Contains("isJumping=False", LastShown("Player"));
    }

    [Fact]
    public void CameraFollowsThePlayerTenUnitsBack()
    {
        Keys("", "RightArrow", "UpArrow");
        // Vector3 has no Equals of its own, so the struct's default compares x, y and z exactly.
        Assert.Equal(Position("Player") + new Vector3(0, 0, -10), Position("Camera"));
    }

    [Fact]
    public void ReturnInTheMarketStartsAFightAgainstTheBijoutiere()
    {
        Press("Return");
        Assert.Equal("Fight", SceneManager.GetActiveScene().name);
        Assert.Same(Foe.foes["bijoutière"], Cursor.foe);
    }

    [Fact]
    public void FSwitchesScenesOnceAPressAndTheFightWorksBeforeAnyOther()
    {
        Press("F");
        Assert.Equal("Fight", SceneManager.GetActiveScene().name);
        // The foe shows its starting 40 even when F skipped the market interaction, because the
        // constructor cleared Foe.foes.
        Assert.Equal("40", Shown("FoeHp"));
        Press("F");
        Assert.Equal("Market", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FightScreenShowsTheFoeTheHpAndTheActingHero()
    {
        Press("Return");
        Assert.Equal("bijoutière", GameObject.Find("Foe").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("40", Shown("FoeHp"));
        Assert.Equal("100", Shown("MushiHp"));
        Assert.Equal("100", Shown("KabutoHp"));
        Assert.Equal("Mushi", Shown("PlayerName"));
    }

    [Fact]
    public void MenuOpensTheHerosItemsOrSkillsWithUnusedSlotsBlank()
    {
        Press("Return", "RightArrow");
        // 1.79 is the gap from the Attack label at -1 to Items at 0.79. The cursor, starting at
        // -1.2, moves by that gap.
        Assert.Equal(-1.2f + 1.79f, Position("Cursor").x, 3);
        Press("Return");
        Assert.Null(GameObject.Find("FightMenu"));
        Assert.Equal(new[] { "Item1", "", "" }, Slots());
        Press("Backspace", "LeftArrow", "Return");
        Assert.Equal(new[] { "Seduction", "Bondage", "Swarm of Hoplia Coerulea" }, Slots());
    }

    [Fact]
    public void DropdownScrollsAtBothEndsAndShowsItsArrows()
    {
        Press("Return", "Return");
        Assert.Null(GameObject.Find("ArrowUp"));
        Assert.NotNull(GameObject.Find("ArrowDown"));
        // Two presses reach Slot3; the third scrolls the list, so the cursor stays at -1.9.
        Press("DownArrow", "DownArrow", "DownArrow");
        Assert.Equal(new[] { "Bondage", "Swarm of Hoplia Coerulea", "Belittling" }, Slots());
        Assert.Equal(-1.9f, Position("Cursor").y, 3);
        Assert.NotNull(GameObject.Find("ArrowUp"));
        Assert.Null(GameObject.Find("ArrowDown"));
        Press("UpArrow", "UpArrow", "UpArrow");
        Assert.Equal(new[] { "Seduction", "Bondage", "Swarm of Hoplia Coerulea" }, Slots());
        Assert.Equal(-1.5f, Position("Cursor").y, 3);
        Assert.Null(GameObject.Find("ArrowUp"));
        Press("Backspace");
        Assert.Null(GameObject.Find("DropdownMenu"));
        Assert.NotNull(GameObject.Find("FightMenu"));
    }

    [Fact]
    public void HeroSkillsApplyToTheFoe()
    {
        Press("Return");
        Skill(1);
        Assert.Equal(36, Cursor.foe.hp);
        Skill(0);
        Assert.Equal(24, Cursor.foe.hp);
        SkipDialogue();
        Skill(2);
        // Lines() is an array, so this wants a whole line equal to "c", not a substring.
        Assert.Contains("c", Lines());
        Skill(3);
        Assert.Equal(6, Cursor.foe.hp);
        SkipDialogue();
        Skill(0);
        Assert.Equal(3, Cursor.foe.attack);
        Skill(1);
        Assert.Equal("Not Implemented Yet", Shown("Dialogue"));
        SkipDialogue();
        Skill(3);
        Assert.Equal(3, Cursor.foe.defense);
        Skill(2);
        Assert.Equal("Not Implemented Yet", Shown("Dialogue"));
    }

    [Fact]
    public void ItemsAreUsedAndKabutosListOpensEmpty()
    {
        Press("Return", "RightArrow", "Return", "Return");
        Assert.Contains("a", Lines());
        Press("RightArrow", "Return");
        Assert.NotNull(GameObject.Find("DropdownMenu"));
        Assert.Equal(new[] { "", "", "" }, Slots());
        Press("Return");
        // GameObject.Send prints a thrown exception's type name, so any script failure would show
        // a line containing "Exception".
        Assert.DoesNotContain(Lines(), line => line.Contains("Exception"));
        Assert.Equal("Kabuto", Shown("PlayerName"));
    }

    [Fact]
    public void HeroesActInTurnThenTheFoeHitsOneOfThem()
    {
        Press("Return");
        Skill(1);
        Assert.Equal("Kabuto", Shown("PlayerName"));
        Skill(0);
        Assert.StartsWith("Bijoutière : utilise", Shown("Dialogue"));
        OneHeroHit();
        SkipDialogue();
        Assert.Equal("Mushi", Shown("PlayerName"));
    }

    [Fact]
    public void DialogueShowsLinesOneAtATimeThenGivesTheMenuBack()
    {
        Press("Return");
        Skill(1);
        Skill(0);
        string first = Shown("Dialogue");
        Assert.Null(GameObject.Find("PlayerName"));
        Assert.Null(GameObject.Find("FightMenu"));
        Press("RightArrow");
        Assert.Equal(1.355f, Position("Cursor").x, 3);
        Press("Return");
        Assert.NotEqual(first, Shown("Dialogue"));
        SkipDialogue();
        Assert.Equal("", Shown("Dialogue"));
        Assert.Equal("Mushi", Shown("PlayerName"));
        Assert.NotNull(GameObject.Find("FightMenu"));
        Assert.Equal(new Vector3(-1.2f, -1.5f, -2), Position("Cursor"));
    }

    [Fact]
    public void HpTextsFollowEachAction()
    {
        Press("Return");
        Skill(1);
        Assert.Equal("36", Shown("FoeHp"));
        Skill(0);
        SkipDialogue();
        Assert.Equal(Player.players["Mushi"].hp.ToString(), Shown("MushiHp"));
        Assert.Equal(Player.players["Kabuto"].hp.ToString(), Shown("KabutoHp"));
    }

    [Fact]
    public void HpIsKeptBetweenFights()
    {
        Press("Return");
        Skill(1);
        // F leaves for the Market and Return starts a new fight. The foe's 36 survives because the
        // scene unload does not clear Foe.foes.
        Press("F", "Return");
        Assert.Equal("36", Shown("FoeHp"));
    }

    [Fact]
    public void DamageIsRawDamageOverDefenseRoundedDown()
    {
        Foe foe = new Foe { hp = 40, defense = 5 };
        // 4 / 5 rounds down to 0, so hp stays 40. Below, 50 / 6 rounds down to 8, and 100 - 8 =
        // 92.
        foe.takeDamages(4);
        Assert.Equal(40, foe.hp);
        Player player = new Player { hp = 100, defense = 6 };
        player.takeDamages(50);
        Assert.Equal(92, player.hp);
    }

    [Fact]
    public void SeductionAndBelittlingApplyOnceOnly()
    {
        Foe foe = new Foe { attack = 5, defense = 5 };
        Skills.Use("Seduction", foe);
        Skills.Use("Seduction", foe);
        // Each pair's second use must not lower the stat again, leaving 5 at 3.
        Skills.Use("Belittling", foe);
        Skills.Use("Belittling", foe);
        Assert.Equal(3, foe.attack);
        Assert.Equal(3, foe.defense);
    }

    [Theory]
    [InlineData("Perce-oreille")]
    [InlineData("Graphites")]
    public void FoeSkillsByNameHitOneHeroAndQueueTheirLines(string skill)
    {
        // The Fight scene is loaded first, so the heroes and the dialogue exist when the foe skill
        // is used with no target.
        Press("Return");
        Skills.Use(skill, null);
        OneHeroHit();
        Assert.Equal(4, FightSceneManager.dialogueTexts.Count);
        Assert.True(FightSceneManager.isDialogue);
    }

    [Fact]
    public void GroundCheckTellsThePlatformLayerFromAnother()
    {
        // These are made after load, at x 50, beyond the platform's span of -10 to 10, so only the
        // crate can overlap the feet. No Awake or Start reaches them.
        GameObject feet = new GameObject("Feet");
        feet.AddComponent<Collider2D>().isTrigger = true;
        GroundCheck groundCheck = feet.AddComponent<GroundCheck>();
        feet.transform.position = new Vector3(50, 0, 0);
        GameObject crate = new GameObject("Crate");
        crate.AddComponent<Collider2D>();
        crate.transform.position = new Vector3(50, 0, 0);
        groundCheck.isGrounded = true;
        // The crate is still on layer 0, so the contact must clear the flag set just above.
        Keys("");
        Assert.False(groundCheck.isGrounded);
        crate.layer = LayerMask.NameToLayer("Platform");
        Keys("");
        Assert.True(groundCheck.isGrounded);
        // Moving the crate away ends the overlap. Physics then sends OnTriggerExit2D, because the
        // pair was touching in the last frame.
        crate.transform.position = new Vector3(60, 0, 0);
        Keys("");
        Assert.False(groundCheck.isGrounded);
    }
}
