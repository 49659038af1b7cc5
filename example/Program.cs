/*
 * Plays one whole game and prints what the player would see after each step. Main builds the main
 * menu through MainMenu, clicks the Normal button and steps frames until the scripts have loaded
 * Settlement. It then builds that scene with Settlement, because loading a scene here only renames
 * the active scene and drops the objects not kept. From there it sends keys, axes and clicks
 * through Engine and the Click helper, and Show prints the dialog text, the cursor texture's name
 * and the countdown. The helpers Hidden, Texture, Sound and Interactable make the objects that the
 * two scene builders wire together, and the run ends once the scripts load EndGameWin.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Fanguard;
using Fanguard.Enums;
using Fanguard.Managers;
using Fanguard.Player;
using Fanguard.UI;

/// <summary>
/// Does the engine's part on the stand-in for the Unity engine: creates what each scene holds and
/// plays the game from the main menu to the win as a player would.
/// </summary>
public static class Program
{
    public static void Main()
    {
        MainMenu();
        // The click alone does not change the scene. The load comes only after the click sound's
        // tenth of a second has run out in game time, so the loop steps frames of 0.02 s until
        // Settlement is active, which takes about six frames.
        GameObject.Find("NormalButton").GetComponent<Button>().onClick.Invoke();
        while (SceneManager.GetActiveScene().name != "Settlement")
        {
            Engine.Step();
        }
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

        // Built only after the load, because LoadScene drops every object that is not kept, so
        // anything made earlier would be lost.
        Settlement();
        Show("Settlement entered");

        // The key is down for the next frame only. Show's two frames let the scripts read it in
        // the first frame and show the pickup cursor in the second.
        Engine.PressKey(KeyCode.P);
        Show("P pressed");
        // The toolbox has no Button, so Click hovers it and then sends OnMouseDown. From where the
        // player starts, it answers that the toolbox is too far.
        Click("Toolbox");
        Show("Toolbox clicked from afar");
        // An open dialog holds back every other interaction, so each dialog is dismissed before
        // the next click.
        Click("DialogButton");
        Show("Dialog dismissed");

        // Horizontal 1 walks the player right at 0.12 per frame. 1.5 s is Math.Round(1.5 / 0.02) =
        // 75 frames, so the player moves about 9 units towards the toolbox at x 15.
        Engine.SetAxis("Horizontal", 1f);
        Engine.Run(1.5f);
        // An axis keeps its value until it is set again, so it is put back to 0 to end the walk
        // before the clicks.
        Engine.SetAxis("Horizontal", 0f);
        Show("Walked up to the toolbox");
        Click("Toolbox");
        Show("Toolbox picked up");
        Click("DialogButton");

        // Opening the inventory shows the view whose fifteen slots Settlement made; slot 7 holds
        // the wrench.
        Click("InventoryButton");
        Show("Inventory opened");
        Click("Item7Button");
        // The item is taken into use at once, but the view closes about 0.1 s later, so 0.2 s (ten
        // frames) runs before the next click.
        Engine.Run(0.2f);
        Show("Wrench selected");
        // The wrench is the Fanguard's toolRequiredItems, so using it collects FixFanguard, the
        // item that the antenna needs next.
        Click("Fanguard");
        Show("Wrench used on Fanguard");
        Click("DialogButton");
        // The antenna turns FixFanguard into Win, and the win scene follows about six seconds
        // later, so the loop below steps frames until it is loaded.
        Click("Antenna");
        Show("Antenna used");

        while (SceneManager.GetActiveScene().name != "EndGameWin")
        {
            Engine.Step();
        }
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
    }


    /// <summary>
    /// The main menu scene, with the managers that persist from it.
    /// </summary>
    public static void MainMenu()
    {
        // These objects are active, so Awake runs for each manager inside AddComponent.
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("InventoryManager").AddComponent<InventoryManager>();

        // Hidden until its fields are set, as a scene sets them before Awake.
        var cursors = Hidden("CursorManager").AddComponent<CursorManager>();
        cursors.EyeCursor = Texture("EyeCursor");
        cursors.HighlightedEyeCursor = Texture("HighlightedEyeCursor");
        cursors.PickupCursor = Texture("PickupCursor");
        cursors.HighlightedPickupCursor = Texture("HighlightedPickupCursor");
        cursors.ToolCursor = Texture("ToolCursor");
        cursors.HighlightedToolCursor = Texture("HighlightedToolCursor");
        cursors.gameObject.SetActive(true);

        var start = Hidden("StartButtons").AddComponent<StartButtonHandler>();
        start.clickSound = Sound("ClickSound");
        start.startEasyButton = new GameObject("EasyButton").AddComponent<Button>();
        start.startNormalButton = new GameObject("NormalButton").AddComponent<Button>();
        start.startSlayerButton = new GameObject("SlayerButton").AddComponent<Button>();
        // Activating the object wakes the handler only now, when its sound and all three buttons
        // are already set.
        start.gameObject.SetActive(true);

        var quit = new GameObject("QuitButton");
        quit.AddComponent<Button>();
        // The quit handler shares the start buttons' click sound; quitting waits until that sound
        // has played.
        quit.AddComponent<QuitGameHandler>().clickSound = start.clickSound;
    }


    /// <summary>
    /// The Settlement scene: the player, the dialog, the HUD and three interactables.
    /// </summary>
    public static void Settlement()
    {
        // One click sound is shared by the dialog, the inventory selector, the HUD and the
        // inventory button.
        var click = Sound("ClickSound");

        // The Player tag lets scripts find this object by tag. Rigidbody and Animator go on before
        // PlayerMovement, so they already exist when PlayerMovement wakes inside AddComponent.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();

        var dialog = new GameObject("Dialog").AddComponent<DialogBoxHandler>();
        dialog.openDialogSound = Sound("OpenDialogSound");
        dialog.clickSound = click;
        dialog.player = player;
        dialog.dialogText = new GameObject("DialogText");
        dialog.dialogText.AddComponent<Text>();
        dialog.dialogBackground = new GameObject("DialogBackground");
        dialog.dialogButton = new GameObject("DialogButton");
        dialog.dialogButton.AddComponent<Button>();

        var inventoryView = new GameObject("InventoryView");
        inventoryView.AddComponent<InventorySelector>().clickSound = click;
        // Fifteen slots, Item1Button to Item15Button, each with its Image off. Opening the
        // inventory turns on the Image of each collected item's slot, for example Item7 for the
        // wrench.
        for (int i = 1; i <= 15; i++)
        {
            var slot = new GameObject("Item" + i + "Button");
            slot.AddComponent<Button>();
            slot.AddComponent<Image>().enabled = false;
        }

        // Hidden, so the three buttons, the player, the view and the sound are all set before
        // ChangeInteraction wakes on SetActive(true).
        var hud = Hidden("Hud").AddComponent<ChangeInteraction>();
        hud.refLookButton = new GameObject("LookButton").AddComponent<Button>();
        hud.refPickupButton = new GameObject("PickupButton").AddComponent<Button>();
        hud.refUseButton = new GameObject("UseButton").AddComponent<Button>();
        hud.player = player;
        hud.inventoryView = inventoryView;
        hud.clickSound = click;
        hud.gameObject.SetActive(true);

        // Hidden for the same reason: the Button and the handler must both be present and wired
        // when the object wakes.
        var inventoryButton = Hidden("InventoryButton");
        inventoryButton.AddComponent<Button>();
        var inventory = inventoryButton.AddComponent<InventoryButtonHandler>();
        inventory.inventoryView = inventoryView;
        inventory.clickSound = click;
        inventory.player = player;
        inventoryButton.SetActive(true);

        // Show reads this text each time it prints, as the hours left till sundown.
        var countdown = new GameObject("Countdown");
        countdown.AddComponent<Text>();
        countdown.AddComponent<UpdateCountdown>();

        // Picking up the toolbox collects the wrench.
        var toolbox = Interactable<ObjectInteraction>("Toolbox", new Vector3(15f, 3.6f, 0f));
        toolbox.player = player;
        toolbox.dialogWindow = dialog.gameObject;
        toolbox.pickupSuccessItem = Items.Wrench;

        var fanguard = Interactable<FanguardObjectInteraction>("Fanguard", new Vector3(12f, 3.6f, 0f));
        fanguard.player = player;
        fanguard.dialogWindow = dialog.gameObject;
        fanguard.onSuccessSound = Sound("RepairSound");
        fanguard.toolRequiredItems = Items.Wrench;
        fanguard.toolSuccessItem = Items.FixFanguard;

        // The only interactable off the z = 0 line; the player must also walk along the Vertical
        // axis to reach it.
        var antenna = Interactable<AntennaObjectInteraction>("Antenna", new Vector3(9f, 3.6f, 5f));
        antenna.player = player;
        antenna.dialogWindow = dialog.gameObject;
        antenna.toolRequiredItems = Items.FixFanguard;
        antenna.toolSuccessItem = Items.Win;
    }


    /// <summary>
    /// Components added to an inactive object wait for SetActive(true) to wake, so callers can set
    /// their fields in between.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }


    /// <summary>
    /// Only the name matters, because Show prints the name of the current cursor texture.
    /// </summary>
    static Texture2D Texture(string name)
    {
        return new Texture2D(32, 64) { name = name };
    }


    /// <summary>
    /// A source with a tenth of a second of silence as its clip.
    /// </summary>
    static AudioSource Sound(string name)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        // 4410 samples at 44100 Hz is 0.1 s. isPlaying stays true for that long after Play, which
        // is five frames of 0.02 s.
        source.clip = AudioClip.Create(name, 4410, 1, 44100, false);
        return source;
    }


    static T Interactable<T>(string name, Vector3 position) where T : MonoBehaviour, new()
    {
        // Engine.Mouse sends messages only to an object with an enabled Collider. Without the
        // SphereCollider, clicks and hovering would never reach the script.
        var interactable = new GameObject(name) { tag = "Interactable" };
        interactable.transform.position = position;
        interactable.AddComponent<SphereCollider>();
        // Added last, so the script wakes when its tag, position and collider are already in
        // place. AddComponent itself needs the new() constraint.
        return interactable.AddComponent<T>();
    }


    /// <summary>
    /// A button is clicked through its onClick; anything else as the mouse does: hovered, then
    /// pressed.
    /// </summary>
    static void Click(string name)
    {
        // Find returns active objects only, so a hidden or unknown name gives null here, and the
        // next line throws.
        var target = GameObject.Find(name);
        var button = target.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
            return;
        }

        // One frame between enter and down lets the hover take effect, as the highlighted cursor
        // does, before the press.
        Engine.Mouse(target, "OnMouseEnter");
        Engine.Step();
        Engine.Mouse(target, "OnMouseDown");
    }


    /// <summary>
    /// Runs two frames, so that a key read in the first is shown by the cursor in the second.
    /// </summary>
    static void Show(string step)
    {
        Engine.Step(2);
        // DialogText is inactive once the dialog has been dismissed, and Find skips it, so an
        // empty dialog text is printed then.
        var dialogText = GameObject.Find("DialogText");
        Console.WriteLine(step + ": dialog \"" + (dialogText != null ? dialogText.GetComponent<Text>().text : "") + "\", cursor "
            + Engine.cursorTexture.name + ", " + GameObject.Find("Countdown").GetComponent<Text>().text + " till sundown");
    }
}
