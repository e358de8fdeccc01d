/*
 * Builds the game's two scenes in code and registers them as named builders in Host.scenes.
 * SceneManager.LoadScene("Menu" or "Level") clears the roots and pending tasks and then runs one
 * of these builders, so every load creates a new set of objects. Level wires the camera, the GM
 * object (Manager, Timer, UIscore), the player, the customer spawner, the item prefabs, the mixer
 * slots, the HUD buttons, five hidden serve buttons, and the hidden end screen and pause menu.
 * Each button's listener is bound to one script instance built here. All objects come from the
 * helpers at the bottom: Child parents an object, Drawn adds a sprite named after it, Label adds a
 * Text and Button adds a clickable Button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as the engine's scene files would hold them, with every
/// field the scripts read set as the inspector would. Sprites are blank, named placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Only the delegates are stored here, and nothing is built yet. A builder runs on each
        // LoadScene with that name, so a restart gets fresh objects rather than reused ones.
        Host.scenes["Menu"] = Menu;
        Host.scenes["Level"] = Level;
    }

    public static void Menu()
    {
        GameObject menu = new GameObject("Menu");
        // Start and Quit are bound to this one GameOverMenu; Host.Click finds the button by name
        // and invokes its onClick.
        GameOverMenu script = menu.AddComponent<GameOverMenu>();
        Button(menu.transform, "Start", script.StartGame);
        Button(menu.transform, "Quit", script.QuitGame);
    }

    public static void Level()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // The camera sits at the world origin in x and y, so the screen centre maps to (0, 0).
        // With the default orthographic size of 5 on a 1280×720 screen, the view is 10 units high
        // and about 17.78 wide; a tap at x 960 gives world x (0.75 − 0.5) × 17.78 ≈ 4.44.
        camera.transform.position = new Vector3(0f, 0f, -10f);

        // Tests and the helpers look this object up by the name "GM", so renaming it breaks
        // GameObject.Find("GM").
        GameObject gm = new GameObject("GM");
        Manager manager = gm.AddComponent<Manager>();
        gm.AddComponent<Timer>();
        UIscore score = gm.AddComponent<UIscore>();

        // With a null parent, SetParent takes the object out of the roots and adds it back, so the
        // player stays a single root object.
        manager.player = Drawn(null, "Player");
        manager.player.transform.position = new Vector3(0f, -1.5f, 0f);
        manager.player.AddComponent<PlayerMoves>().speed = 5f;

        GameObject spawner = new GameObject("AI Spawner");
        AISpawn spawn = spawner.AddComponent<AISpawn>();
        // The customers are prefabs, outside the roots, so their scripts get no Start or Update
        // here; only the copies that AISpawn instantiates from this array take part in the scene.
        spawn.AI = new GameObject[] { Customer("Customer1"), Customer("Customer2") };

        // Each item is a prefab kept out of the scene; instantiated copies are named
        // "<name>(Clone)", which the tests read from the player's hands.
        manager.rum = Item("Rum");
        manager.syrup = Item("Syrup");
        manager.lime = Item("Lime");
        manager.cola = Item("Cola");
        manager.tallGlass = Item("TallGlass");
        manager.cocktailGlass = Item("CocktailGlass");
        manager.tallGlassFilled = Item("TallGlassFilled");
        manager.cocktailGlassFilled = Item("CocktailGlassFilled");
        manager.bill = Item("Bill");
        manager.tallGlassIce = Item("TallGlassIce");

        GameObject mixer = new GameObject("Mixer slots");
        MixerUI slots = mixer.AddComponent<MixerUI>();
        // The MixerUI gets the GM GameObject, not the Manager component.
        slots.GM = gm;
        // Tests compare the slot sprites by these two names.
        slots.empty = new Sprite { name = "empty" };
        slots.filled = new Sprite { name = "filled" };
        slots.ui1 = Drawn(mixer.transform, "Slot1");
        slots.ui2 = Drawn(mixer.transform, "Slot2");
        slots.ui3 = Drawn(mixer.transform, "Slot3");

        Transform inGame = new GameObject("InGame").transform;
        // The starting texts are the ones the tests expect before any time has passed.
        score.score = Label(inGame, "Gold", "Gold:0");
        score.timer = Label(inGame, "Timer", "03:00");
        Button(inGame, "Rum", manager.PicksRum);
        Button(inGame, "Syrup", manager.PicksSyrup);
        Button(inGame, "Lime", manager.PicksLime);
        Button(inGame, "Cola", manager.PicksCola);
        Button(inGame, "TallGlass", manager.PickTallGlass);
        Button(inGame, "CocktailGlass", manager.PickCocktailGlass);
        Button(inGame, "Ice", manager.PickIce);
        Button(inGame, "Bill", manager.PickBill);
        Button(inGame, "Trash", manager.Trash);
        Button(inGame, "Mixer", manager.PutInMixer);
        Button(inGame, "Pause", manager.PausedGame);
        // Index i belongs to stool i + 1; the tests' Serve(stool) helper reads serveButtons[stool
        // - 1].
        spawn.serveButtons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject serve = Child(inGame, "Serve" + (i + 1));
            ServeButtons buttons = serve.AddComponent<ServeButtons>();
            buttons.gameM = gm;
            buttons.spawner = spawner;
            serve.AddComponent<Button>().onClick.AddListener(buttons.Serve);
            // An inactive button is invisible to Host.Click and GameObject.Find, and its scripts
            // get no Start or Update until it is shown.
            serve.SetActive(false);
            spawn.serveButtons[i] = serve;
        }

        // This GameOverMenu is shared: the pause menu's Restart and Quit buttons below call the
        // same instance, even while the end screen is hidden.
        manager.endScreen = new GameObject("EndScreen");
        GameOverMenu menu = manager.endScreen.AddComponent<GameOverMenu>();
        manager.win = Label(manager.endScreen.transform, "Win", "");
        score.finalScore = Label(manager.endScreen.transform, "FinalScore", "");
        // Both menus have buttons named "Restart" and "Quit". Host.Click takes the first active
        // match, so at most one of these menus should be shown at a time.
        Button(manager.endScreen.transform, "Restart", menu.RestartLevel);
        Button(manager.endScreen.transform, "Quit", menu.QuitGame);
        manager.endScreen.SetActive(false);

        manager.pauseMenu = new GameObject("PauseMenu");
        Button(manager.pauseMenu.transform, "Resume", manager.ResumeGame);
        Button(manager.pauseMenu.transform, "Restart", menu.RestartLevel);
        Button(manager.pauseMenu.transform, "Quit", menu.QuitGame);
        manager.pauseMenu.SetActive(false);
    }

    /// <summary>
    /// A customer prefab: its order images follow the order of AI's drinks.
    /// </summary>
    static GameObject Customer(string name)
    {
        // Host.Prefab takes the object out of the roots; the children added below hang under it,
        // so the whole customer stays out of the scene.
        GameObject customer = Host.Prefab(name);
        customer.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        AI ai = customer.AddComponent<AI>();
        ai.bell = Drawn(customer.transform, "bell");
        // Index 0 is the cubalibre image and index 1 the daiquiri image; a test sets drinksIndex 1
        // together with the order "daiquiri".
        ai.drinkImages = new GameObject[] { Drawn(customer.transform, "cubalibre"), Drawn(customer.transform, "daiquiri") };
        ai.bill = Drawn(customer.transform, "bill");
        ai.patienceBar = Drawn(customer.transform, "patience bar");
        // The order images and the bill start hidden; the bell and the patience bar stay active.
        ai.drinkImages[0].SetActive(false);
        ai.drinkImages[1].SetActive(false);
        ai.bill.SetActive(false);
        return customer;
    }

    static GameObject Item(string name)
    {
        GameObject item = Host.Prefab(name);
        item.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return item;
    }

    static GameObject Drawn(Transform parent, string name)
    {
        GameObject drawn = Child(parent, name);
        drawn.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return drawn;
    }

    static Text Label(Transform parent, string name, string text)
    {
        Text shown = Child(parent, name).AddComponent<Text>();
        shown.text = text;
        return shown;
    }

    static void Button(Transform parent, string name, UnityAction action)
    {
        Child(parent, name).AddComponent<Button>().onClick.AddListener(action);
    }

    /// <summary>
    /// The GameObject constructor adds the object to the roots, and SetParent first takes it out of
    /// them again, so an object with a non-null parent is only a child.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }
}
