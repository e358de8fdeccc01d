/*
 * Plays the real Level scene through Host in fixed 0.02-second frames and checks what the scripts
 * show. xUnit builds a new GameTests for each test, so the constructor loads a fresh Level every
 * time. Host, Time and Input are static, which is why parallel runs are turned off and timeScale
 * is reset before each load. The helpers find objects by name through GameObject.Find, which sees
 * only active objects, and Click presses buttons one after another in the given order.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the real scenes through the engine stand-in's host side, as the start does.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
        // timeScale is static, so a pause left over from an earlier test would otherwise freeze
        // this one.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level");
    }

    static Manager GM => GameObject.Find("GM").GetComponent<Manager>();

    static Transform Hands => GM.player.transform;

    /// <summary>
    /// This reads the spawner's array rather than searching by name, so it also returns a serve
    /// button that is currently inactive.
    /// </summary>
    static GameObject Serve(int stool) => GameObject.Find("AI Spawner").GetComponent<AISpawn>().serveButtons[stool - 1];

    static AI Seated(int stool) => Serve(stool).GetComponent<ServeButtons>().client1.GetComponent<AI>();

    /// <summary>
    /// Find returns null for an inactive object, so this throws if the named label is hidden.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    static string Sprite(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;

    static void Wait(float seconds)
    {
        // Rounding absorbs float error in the division: 0.48f / 0.02f may come out just under 24,
        // and rounding still gives 24 frames.
        for (int frames = (int)Math.Round(seconds / 0.02f); frames > 0; frames--)
        {
            Host.Frame(0.02f);
        }
    }

    static void Click(params string[] names)
    {
        // A name with no active button only writes an error, so the following clicks still run.
        Array.ForEach(names, Host.Click);
    }

    [Fact]
    public void MenuStartsTheLevelAndQuits()
    {
        // Host.Load builds the Menu at once, and clicking Start builds the Level at once too.
        SceneManager.LoadScene("Menu");
        Click("Start");
        Wait(0.02f);
        Assert.Equal("Gold:0", Text("Gold"));
        Assert.Equal("03:00", Text("Timer"));
        SceneManager.LoadScene("Menu");
        Click("Quit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void CustomersTakeTheLowestFreeStoolEveryThirteenSeconds()
    {
        // After 24 frames (0.48 s) no customer sits yet, so Serve1 is still hidden; the 25th
        // frame, at 0.50 s, seats one on stool 1.
        Wait(0.48f);
        Assert.Null(GameObject.Find("Serve1"));
        Wait(0.02f);
        Assert.Equal(1, Seated(1).stool);
        Assert.True(Serve(1).activeSelf);
        AI first = Seated(1);
        // At 13.5 s a second customer takes stool 2.
        Wait(13f);
        Assert.Equal(2, Seated(2).stool);
        Assert.True(Serve(2).activeSelf);
        // At 26.5 s the first customer has already left (about 25.7 s in the next test), so a new
        // one fills stool 1, the lowest free stool, and stool 3 stays unused.
        Wait(13f);
        Assert.NotSame(first, Seated(1));
        Assert.False(Serve(3).activeSelf);
    }

    [Fact]
    public void AnUnservedCustomerLosesPatienceAndLeaves()
    {
        Wait(0.52f);
        SpriteRenderer bar = Seated(1).patienceBar.GetComponent<SpriteRenderer>();
        Assert.Equal(Color.green, bar.color);
        // At 11.52 s the bar has turned yellow, (1, 233/255, 0), and has shrunk below 0.12 wide.
        Wait(11f);
        Assert.Equal(new Color(1f, 233f / 255f, 0f), bar.color);
        Assert.True(bar.transform.localScale.x < 0.12f);
        Wait(10f);
        Assert.Equal(Color.red, bar.color);
        // By 25.72 s the unserved customer has gone, costing 100 gold and freeing stool 1.
        Wait(4.2f);
        Assert.Equal(-100, GM.money);
        Assert.False(GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool1taken);
        Assert.False(Serve(1).activeSelf);
    }

    [Fact]
    public void ThePlayerHoldsOneItemAndIcesOnlyAnEmptyTallGlass()
    {
        // The second pick is ignored while the hands already hold an item.
        Click("Rum", "Syrup");
        Assert.Equal(1, Hands.childCount);
        Assert.Equal("Rum(Clone)", Hands.GetChild(0).gameObject.name);
        Click("Trash", "CocktailGlass", "Ice");
        Assert.Equal("CocktailGlass(Clone)", Hands.GetChild(0).gameObject.name);
        Click("Trash", "TallGlass", "Ice");
        Assert.Equal("TallGlassIce(Clone)", Hands.GetChild(0).gameObject.name);
        Click("Trash");
        Assert.Equal(0, Hands.childCount);
    }

    [Fact]
    public void TheMixerPoursRecipesIntoTheRightGlass()
    {
        // The slot sprites are checked only after a frame has run.
        Click("Rum", "Mixer", "Syrup", "Mixer");
        Wait(0.02f);
        Assert.Equal(new[] { "filled", "filled", "empty" }, new[] { Sprite("Slot1"), Sprite("Slot2"), Sprite("Slot3") });
        Click("Lime", "Mixer", "CocktailGlass", "Mixer");
        Assert.Equal("daiquiri", GM.playerHasDrink);
        Assert.Equal("CocktailGlassFilled(Clone)", Hands.GetChild(0).gameObject.name);

        // Rum, lime and cola with a plain tall glass leave the glass unfilled, and the three items
        // stay in the mixer.
        Click("Trash", "Rum", "Mixer", "Lime", "Mixer", "Cola", "Mixer", "TallGlass", "Mixer");
        Assert.Equal("TallGlass(Clone)", Hands.GetChild(0).gameObject.name);
        // With those three items still in the mixer, the cola stays in hand.
        Click("Trash", "Cola", "Mixer");
        Assert.Equal("Cola(Clone)", Hands.GetChild(0).gameObject.name);
        // An iced tall glass turns the same three items into a cubalibre and empties the mixer.
        Click("Trash", "TallGlass", "Ice", "Mixer");
        Assert.Equal("cubalibre", GM.playerHasDrink);
        Assert.Empty(GM.inMixer);

        // Rum, syrup and cola fill the cocktail glass but give no named drink.
        Click("Trash", "Rum", "Mixer", "Syrup", "Mixer", "Cola", "Mixer", "CocktailGlass", "Mixer");
        Assert.Equal("CocktailGlassFilled(Clone)", Hands.GetChild(0).gameObject.name);
        Assert.Null(GM.playerHasDrink);
    }

    [Fact]
    public void ServingTakesTheOrderServesTheDrinkAndCollectsTheBill()
    {
        Wait(0.52f);
        AI customer = Seated(1);
        // These overwrite the customer's order so that a daiquiri is the right drink.
        customer.drinksIndex = 1;
        customer.order = "daiquiri";
        Click("Serve1");
        Assert.False(customer.bell.activeSelf);
        Assert.True(customer.drinkImages[1].activeSelf);
        // Serving again with empty hands sets pissedTime to 20.
        Click("Serve1");
        Assert.Equal(20f, customer.pissedTime);
        Click("Rum", "Mixer", "Syrup", "Mixer", "Lime", "Mixer", "CocktailGlass", "Mixer", "Serve1");
        Assert.True(customer.bill.activeSelf);
        Assert.Equal(0, Hands.childCount);
        // The first Serve1 comes with empty hands, and the tall glass is refused: no gold is paid
        // and the glass stays in hand.
        Click("Serve1", "Bill", "Trash", "TallGlass", "Serve1");
        Assert.Equal(0, GM.money);
        Assert.Equal("TallGlass(Clone)", Hands.GetChild(0).gameObject.name);
        Click("Trash", "Bill", "Serve1");
        Assert.Equal(220, GM.money);
        Assert.False(GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool1taken);
        Assert.False(Serve(1).activeSelf);
        Assert.Equal(0, Hands.childCount);
    }

    [Fact]
    public void TheClockAndGoldFollowTimeAndMoneyAndPauseFreezesThem()
    {
        // 51 frames make 1.02 s, enough for the clock to drop one second.
        Wait(1.02f);
        Assert.Equal("02:59", Text("Timer"));
        GM.money = 150;
        Wait(0.02f);
        Assert.Equal("Gold:150", Text("Gold"));
        Click("Pause");
        float patience = Seated(1).pissedTime;
        // While paused, neither the clock nor the customer's patience moves.
        Wait(5f);
        Assert.Equal("02:59", Text("Timer"));
        Assert.Equal(patience, Seated(1).pissedTime);
        Click("Resume");
        UnityEngine.UI.Text timer = GameObject.Find("Timer").GetComponent<UnityEngine.UI.Text>();
        // With 1.02 s before the pause and 119 s after it, 120.02 s have run: the clock reads
        // 01:00 and is not yet red, and it turns red at 00:59.
        Wait(119f);
        Assert.Equal("01:00", timer.text);
        Assert.NotEqual(Color.red, timer.color);
        Wait(1f);
        Assert.Equal("00:59", timer.text);
        Assert.Equal(Color.red, timer.color);
    }

    [Fact]
    public void TheLevelEndsAfterThreeMinutes()
    {
        // The money is set after the three minutes, and one more frame shows the end screen.
        Wait(180f);
        GM.money = 2000;
        Wait(0.02f);
        Assert.Equal("Level completed!", Text("Win"));
        Assert.Equal("2000", Text("FinalScore"));
        Assert.Null(GameObject.Find("InGame"));
        Assert.Null(GameObject.Find("AI Spawner"));
        Assert.Null(GameObject.Find("Player"));
    }

    [Theory]
    [InlineData(1999, "Level failed!")]
    [InlineData(2500, "Level completed! extra goal achieved")]
    public void TheEndScreenGradesTheScore(int money, string shown)
    {
        Wait(0.02f);
        GM.money = money;
        // Zeroing the countdown ends the level on the next frame, whatever time has passed.
        GM.GetComponent<Timer>().currCountdownValue = 0f;
        Wait(0.02f);
        Assert.Equal(shown, Text("Win"));
    }

    [Fact]
    public void RestartFromThePauseMenuBringsAFreshRunningLevel()
    {
        Wait(1f);
        // The Restart button found first is the one under the active pause menu.
        Click("Pause", "Restart");
        Assert.Equal(1f, Time.timeScale);
        Wait(1.02f);
        Assert.Equal("02:59", Text("Timer"));
        Assert.False(GM.gamePaused);
    }

    [Fact]
    public void ATapMovesThePlayerAlongTheBar()
    {
        // Screen (960, 100) maps to world x ≈ 4.444. At speed 5, 0.5 s carries the player 2.5
        // units; after another second the player stops at 4.444, and y stays at −1.5.
        Host.Press(960f, 100f);
        Wait(0.5f);
        Assert.Equal(2.5f, Hands.position.x, 3);
        Wait(1f);
        Assert.Equal(4.444f, Hands.position.x, 3);
        Assert.Equal(-1.5f, Hands.position.y);
    }

    [Theory]
    [InlineData(3f, 2f, 2f, 185)]
    [InlineData(2f, 1f, 1f, 150)]
    [InlineData(0f, 0f, 0f, 0)]
    public void PaymentRoundsTheAverageGrade(float order, float drink, float bill, int paid)
    {
        // The grade averages are 7/3 ≈ 2.33, 4/3 ≈ 1.33 and 0.
        Wait(0.52f);
        Seated(1).patience = new[] { order, drink, bill };
        Seated(1).AddMoney();
        Assert.Equal(paid, GM.money);
    }

    [Theory]
    [InlineData(20f, 3f)]
    [InlineData(15f, 2f)]
    [InlineData(5f, 1f)]
    [InlineData(0f, 9f)]
    public void PatienceIsGradedInThreeBands(float left, float grade)
    {
        Wait(0.52f);
        // The preset 9 is a marker: with 0 seconds left no band applies, and it stays 9.
        Seated(1).patience[0] = 9f;
        Seated(1).pissedTime = left;
        Seated(1).SavePatience(0);
        Assert.Equal(grade, Seated(1).patience[0]);
    }
}
