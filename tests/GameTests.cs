/*
 * Checks the scripts' behaviour by building scenes with Program.MainMenu and Program.Settlement
 * and driving frames, keys, axes, triggers and clicks through Engine. The constructor resets the
 * engine and every static field the scripts keep, then builds the main menu, so each test starts
 * from the same state. That shared static state is also why parallel runs are turned off. Tests
 * enter the game through EnterSettlement, read an interactable's answer with Click and take an
 * item into use with Select. Time passes in frames of 0.02 s, so Run(0.1f) is five frames.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Fanguard.Enums;
using Fanguard.Managers;
using Fanguard.Player;
using Fanguard.UI;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fanguard.Tests
{
    /// <summary>
    /// Plays the scripts as the example joins them, on the stand-in for the Unity engine; every
    /// test starts again from the main menu.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// The dialog an interactable shows when the player stands out of its reach.
        /// </summary>
        const string TooFarText = "It's too far. Maybe you could walk up to it.";

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every one.
        /// </summary>
        public GameTests()
        {
            Engine.Reset();
            // Engine.Reset does not touch the scripts' statics, so each one is set back here.
            // Leaving one out would carry state from the previous test into the next.
            GameManager.gameRunning = false;
            GameManager.inventoryExpanded = false;
            GameManager.lastLocation = Location.Shipwreck;
            // Undoes any disable left by an open dialog or inventory in an earlier test.
            GameManager.EnableInteractions();
            InventoryManager.collectedItems = Items.Nothing;
            InventoryManager.usingItem = Items.Nothing;
            CursorManager.useHighlight = false;
            CursorManager.newUseHighlight = false;

            // Reset dropped every object, so the menu is built again.
            Program.MainMenu();
        }


        [Fact]
        public void NormalStartLoadsSettlementWithElevenMinutesOnceTheClickHasPlayed()
        {
            Press("NormalButton");
            Assert.True(Find<StartButtonHandler>("StartButtons").clickSound.isPlaying);

            // The click sound lasts 0.1 s. After 0.08 s (four frames) it is still playing and the
            // scene has not changed.
            Engine.Run(0.08f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.False(GameManager.gameRunning);

            // Two more frames make 0.12 s, past the end of the sound, so the load has happened and
            // the game is running.
            Engine.Run(0.04f);
            Assert.Equal("Settlement", SceneManager.GetActiveScene().name);
            Assert.True(GameManager.gameRunning);

            // 100 s of 660 s leave 84.8 %: 8 hours (1500 s would leave 9, 390 s 7).
            Engine.Run(100f);
            Assert.Equal(8, GameManager.GetRemainingHoursTillSunDown());
        }


        [Fact]
        public void QuitWaitsForTheClickSound()
        {
            // Same timing as the start: the quit flag is set only once the 0.1 s click sound has
            // ended.
            Press("QuitButton");
            Assert.True(Find<QuitGameHandler>("QuitButton").clickSound.isPlaying);

            Engine.Run(0.08f);
            Assert.False(Engine.quit);

            Engine.Run(0.04f);
            Assert.True(Engine.quit);
        }


        [Fact]
        public void CountdownShowsHoursTurnsRedAndLosesOnceAtSundown()
        {
            EnterSettlement();
            var countdown = Find<Text>("Countdown");

            // After 200 s the countdown shows 6h in its normal colour. After 300 s it shows 5h and
            // has turned red.
            Engine.Run(200f);
            Assert.Equal("6h", countdown.text);
            Assert.NotEqual(Color.red, countdown.color);

            Engine.Run(100f);
            Assert.Equal("5h", countdown.text);
            Assert.Equal(Color.red, countdown.color);

            // 361 more seconds make about 661 s since entering, just past the 660 s of a Normal
            // game, so the game is lost.
            Engine.Run(361f);
            Assert.Equal("EndGameLost", SceneManager.GetActiveScene().name);
            Assert.False(GameManager.gameRunning);

            // Lost once only: the game does not leave a later scene for EndGameLost again.
            SceneManager.LoadScene("Settlement");
            Engine.Step();
            Assert.Equal("Settlement", SceneManager.GetActiveScene().name);
        }


        [Fact]
        public void CursorFollowsButtonsKeysAndHover()
        {
            EnterSettlement();
            var cursors = Find<CursorManager>("CursorManager");

            // The button changes the mode at once, but the cursor follows only at the next frame's
            // Update, so it is still the eye cursor here.
            Press("PickupButton");
            Assert.Same(cursors.EyeCursor, Engine.cursorTexture);
            Engine.Step();
            Assert.Same(cursors.PickupCursor, Engine.cursorTexture);
            Assert.Equal(new Vector2(30f, 10f), Engine.cursorHotspot);

            Press("UseButton");
            Engine.Step();
            Assert.Same(cursors.ToolCursor, Engine.cursorTexture);
            Assert.Equal(new Vector2(30f, 40f), Engine.cursorHotspot);
            // A second press of UseButton closes the inventory view that the first press opened,
            // so the Look button can be pressed next.
            Press("UseButton");

            Press("LookButton");
            Engine.Step();
            Assert.Same(cursors.EyeCursor, Engine.cursorTexture);

            // A key is read in one frame and the cursor follows in the next.
            Engine.PressKey(KeyCode.U);
            Engine.Step(2);
            Assert.Same(cursors.ToolCursor, Engine.cursorTexture);
            Engine.PressKey(KeyCode.P);
            Engine.Step(2);
            Assert.Same(cursors.PickupCursor, Engine.cursorTexture);
            Engine.PressKey(KeyCode.L);
            Engine.Step(2);
            Assert.Same(cursors.EyeCursor, Engine.cursorTexture);

            // Hovering an interactable shows the highlighted form of the current cursor, and
            // leaving it brings back the plain one.
            Engine.Mouse(GameObject.Find("Toolbox"), "OnMouseEnter");
            Engine.Step();
            Assert.Same(cursors.HighlightedEyeCursor, Engine.cursorTexture);
            Engine.Mouse(GameObject.Find("Toolbox"), "OnMouseExit");
            Engine.Step();
            Assert.Same(cursors.EyeCursor, Engine.cursorTexture);

            // Choosing Look or Pickup drops the item in use, so usingItem is set again before the
            // second press.
            InventoryManager.usingItem = Items.Wrench;
            Press("LookButton");
            Assert.Equal(Items.Nothing, InventoryManager.usingItem);
            InventoryManager.usingItem = Items.Wrench;
            Press("PickupButton");
            Assert.Equal(Items.Nothing, InventoryManager.usingItem);
        }


        [Fact]
        public void UseAndInventoryButtonsOpenAndCloseTheView()
        {
            EnterSettlement();
            var inventoryView = Find<ChangeInteraction>("Hud").inventoryView;
            var anim = Find<Animator>("Player");

            // Both openers are checked the same way. Each collected item lights only its own slot,
            // and Item14 stays dark for both.
            foreach (var (opener, item, slot) in new[] { ("UseButton", Items.Wrench, "Item7Button"), ("InventoryButton", Items.SchrodingersCat, "Item15Button") })
            {
                InventoryManager.collectedItems = item;
                // Both walking flags are set, so the test can see that opening the view stops the
                // walk animation.
                anim.SetBool("isMovingLeft", true);
                anim.SetBool("isMovingRight", true);

                Press(opener);
                Assert.True(inventoryView.activeSelf);
                Assert.False(GameManager.AreInteractionsEnabled());
                // Interactables' colliders are off while the view is open, so no mouse message
                // reaches them.
                Assert.False(Find<SphereCollider>("Toolbox").enabled);
                Assert.False(anim.GetBool("isMovingLeft"));
                Assert.False(anim.GetBool("isMovingRight"));
                Assert.True(Find<Image>(slot).enabled);
                Assert.False(Find<Image>("Item14Button").enabled);

                Press(opener);
                Assert.False(inventoryView.activeSelf);
                Assert.True(GameManager.AreInteractionsEnabled());
                Assert.True(Find<SphereCollider>("Toolbox").enabled);
            }
        }


        [Fact]
        public void SelectingACollectedItemTakesItIntoUse()
        {
            EnterSettlement();
            InventoryManager.collectedItems = Items.Wrench;
            Press("InventoryButton");
            Engine.Step();
            var inventoryView = GameObject.Find("InventoryView");

            // Slot 1 holds the SativumDispersionPort, which is not collected.
            Press("Item1Button");
            Engine.Run(0.2f);
            Assert.Equal(Items.Nothing, InventoryManager.usingItem);
            Assert.Same(Find<CursorManager>("CursorManager").EyeCursor, Engine.cursorTexture);
            Assert.True(inventoryView.activeSelf);

            Press("Item7Button");
            Assert.Equal(Items.Wrench, InventoryManager.usingItem);
            // usingItem changes at once; the tool cursor shows only after the next frame.
            Engine.Step();
            Assert.Same(Find<CursorManager>("CursorManager").ToolCursor, Engine.cursorTexture);
            Assert.True(inventoryView.activeSelf);

            // The view closes by 0.12 s after the selection, and interactions come back with it.
            Engine.Run(0.1f);
            Assert.False(inventoryView.activeSelf);
            Assert.False(GameManager.inventoryExpanded);
            Assert.True(GameManager.AreInteractionsEnabled());
        }


        [Fact]
        public void ObjectInteractionLooksPicksUpAndTakesTheSelectedItem()
        {
            EnterSettlement();
            var toolbox = Find<ObjectInteraction>("Toolbox");
            // A second required and success pair is set on the toolbox, so the Rock is collected
            // only when the Key is the item in use.
            toolbox.toolRequiredItem1 = Items.Key;
            toolbox.toolSuccessItem1 = Items.Rock;
            toolbox.onSuccessSound = Find<AudioSource>("RepairSound");

            // From the player's start the toolbox is out of reach, in Look mode and still after P
            // switches to Pickup.
            Assert.Equal(TooFarText, Click("Toolbox"));
            Engine.PressKey(KeyCode.P);
            Engine.Step(2);
            Assert.Equal(TooFarText, Click("Toolbox"));

            // One unit from the toolbox at x 15 is within reach.
            GameObject.Find("Player").transform.position = new Vector3(14f, 3.6f, 0f);
            Assert.Equal("You've got something", Click("Toolbox"));
            Assert.Equal(Items.Wrench, InventoryManager.collectedItems);
            // A second pickup gives nothing new and leaves the collection as it was.
            Assert.Equal("Nothing happened.", Click("Toolbox"));
            Assert.Equal(Items.Wrench, InventoryManager.collectedItems);

            Engine.PressKey(KeyCode.L);
            Engine.Step(2);
            Assert.Equal("It's an object", Click("Toolbox"));

            // |= adds the Key beside the wrench. Slot 7 holds the wrench and slot 10 holds the
            // Key.
            InventoryManager.collectedItems |= Items.Key;
            Select("Item7Button");
            // The wrench is not toolRequiredItem1, so the Rock is not collected.
            Assert.Equal("Now's not the time to use that.", Click("Toolbox"));
            Assert.False(InventoryManager.collectedItems.HasFlag(Items.Rock));

            Select("Item10Button");
            Assert.Equal("You've got something", Click("Toolbox"));
            Assert.True(InventoryManager.collectedItems.HasFlag(Items.Rock));
            Assert.True(toolbox.onSuccessSound.isPlaying);
        }


        [Fact]
        public void FanguardIsRepairedOnceWithTheRequiredItems()
        {
            EnterSettlement();
            var repairSound = Find<FanguardObjectInteraction>("Fanguard").onSuccessSound;
            GameObject.Find("Player").transform.position = new Vector3(12f, 3.6f, 0f);
            Engine.PressKey(KeyCode.U);
            Engine.Step(2);

            Assert.Equal("You're still missing some stuff to repair Fanguard.", Click("Fanguard"));
            Assert.False(repairSound.isPlaying);

            // usingItem is still Nothing: having the wrench among the collected items is enough
            // for the repair.
            InventoryManager.collectedItems = Items.Wrench;
            Assert.Equal("You've got something", Click("Fanguard"));
            Assert.True(InventoryManager.collectedItems.HasFlag(Items.FixFanguard));
            Assert.True(repairSound.isPlaying);

            // After 0.2 s the 0.1 s repair sound has ended, and using the Fanguard again only
            // reports that it is fixed.
            Engine.Run(0.2f);
            Assert.Equal("Fanguard is fixed.", Click("Fanguard"));
            Assert.False(repairSound.isPlaying);
        }


        [Fact]
        public void AntennaWinsSixSecondsAfterWinIsCollected()
        {
            EnterSettlement();
            GameObject.Find("Player").transform.position = new Vector3(9f, 3.6f, 5f);

            // In Look mode the antenna only describes itself, and seven seconds pass without a
            // win.
            Assert.Equal("It's an object", Click("Antenna"));
            Engine.Run(7f);
            Assert.Equal("Settlement", SceneManager.GetActiveScene().name);

            InventoryManager.collectedItems = Items.FixFanguard;
            Engine.PressKey(KeyCode.U);
            Engine.Step(2);
            Assert.Equal("You've got something", Click("Antenna"));
            Assert.True(InventoryManager.collectedItems.HasFlag(Items.Win));

            // The win comes six seconds after Win is collected: not yet at 5.9 s, but loaded by
            // 6.1 s.
            Engine.Run(5.9f);
            Assert.Equal("Settlement", SceneManager.GetActiveScene().name);
            Assert.True(GameManager.gameRunning);

            Engine.Run(0.2f);
            Assert.Equal("EndGameWin", SceneManager.GetActiveScene().name);
            Assert.False(GameManager.gameRunning);
        }


        [Fact]
        public void LocationChangeLoadsTheSceneAndThePlayerStartsWhereTheyCameFrom()
        {
            EnterSettlement();
            var exit = new GameObject("ToCrossroads").AddComponent<LocationChange>();
            exit.currentLocation = Location.Settlement;
            exit.newLocation = Location.Crossroads;

            // A collider on the Interactable-tagged toolbox does not change the location. The one
            // added to the Player-tagged object does.
            Engine.Trigger(exit.gameObject, Find<SphereCollider>("Toolbox"));
            Assert.Equal("Settlement", SceneManager.GetActiveScene().name);

            Engine.Trigger(exit.gameObject, GameObject.Find("Player").AddComponent<SphereCollider>());
            // Location Crossroads loads the scene named Crossroad and keeps the location left in
            // lastLocation.
            Assert.Equal("Crossroad", SceneManager.GetActiveScene().name);
            Assert.Equal(Location.Settlement, GameManager.lastLocation);

            // Each new player is built hidden, so its two fields are set before it wakes on
            // SetActive(true). With lastLocation at Settlement, it starts at
            // settlementStartingPosition only when useCustomizedStartingPositions is on.
            foreach (var customised in new[] { true, false })
            {
                var player = new GameObject("Player");
                player.SetActive(false);
                player.AddComponent<Rigidbody>();
                player.AddComponent<Animator>();
                var movement = player.AddComponent<PlayerMovement>();
                movement.useCustomizedStartingPositions = customised;
                movement.settlementStartingPosition = new Vector3(5f, 0f, 2f);
                player.SetActive(true);

                Assert.Equal(customised ? movement.settlementStartingPosition : movement.defaultStartingPosition, player.transform.position);
            }
        }


        [Fact]
        public void AxesWalkThePlayerUnlessInteractionsAreDisabled()
        {
            EnterSettlement();
            var player = GameObject.Find("Player");
            var anim = player.GetComponent<Animator>();
            var start = player.transform.position;

            // One frame of Horizontal -1 moves the player 0.12 along x, 6 units per second times
            // 0.02 s, and sets only the left flag.
            Engine.SetAxis("Horizontal", -1f);
            Engine.Step();
            Assert.Equal(start.x - 0.12f, player.transform.position.x, 4);
            Assert.True(anim.GetBool("isMovingLeft"));
            Assert.False(anim.GetBool("isMovingRight"));

            // A diagonal step is as long as a straight one.
            Engine.SetAxis("Horizontal", 1f);
            Engine.SetAxis("Vertical", 1f);
            Engine.Step();
            // The direction (1, 0, 1) is normalized, so x and z each move 0.12 / √2, about 0.085.
            Assert.Equal(start.x - 0.12f + 0.12f / MathF.Sqrt(2f), player.transform.position.x, 4);
            Assert.Equal(start.z + 0.12f / MathF.Sqrt(2f), player.transform.position.z, 4);
            Assert.False(anim.GetBool("isMovingLeft"));
            Assert.True(anim.GetBool("isMovingRight"));

            // An open dialog disables interactions, and movement stops with them.
            Find<DialogBoxHandler>("Dialog").ShowDialog("Wait.");
            var stopped = player.transform.position;
            Engine.Step();
            Assert.Equal(stopped, player.transform.position);
        }


        [Fact]
        public void DialogHoldsInteractionsUntilItIsClicked()
        {
            EnterSettlement();
            var dialog = Find<DialogBoxHandler>("Dialog");
            var text = dialog.dialogText.GetComponent<Text>();

            dialog.ShowDialog("Hello.");
            Assert.True(dialog.dialogText.activeSelf && dialog.dialogBackground.activeSelf && dialog.dialogButton.activeSelf);
            Assert.Equal("Hello.", text.text);
            Assert.True(dialog.openDialogSound.isPlaying);
            Assert.False(GameManager.AreInteractionsEnabled());

            // While the dialog is up, a click on an interactable is ignored, so the dialog text
            // stays the same.
            Engine.Mouse(GameObject.Find("Toolbox"), "OnMouseDown");
            Assert.Equal("Hello.", text.text);

            // Dismissing hides all three parts, plays the click and gives back interactions and
            // colliders.
            dialog.dialogButton.GetComponent<Button>().onClick.Invoke();
            Assert.False(dialog.dialogText.activeSelf || dialog.dialogBackground.activeSelf || dialog.dialogButton.activeSelf);
            Assert.True(dialog.clickSound.isPlaying);
            Assert.True(GameManager.AreInteractionsEnabled());
            Assert.True(Find<SphereCollider>("Toolbox").enabled);
        }


        static T Find<T>(string name) where T : Component
        {
            // Throws when the object is hidden or missing, since Find returns only active objects.
            return GameObject.Find(name).GetComponent<T>();
        }


        static void Press(string button)
        {
            Find<Button>(button).onClick.Invoke();
        }


        /// <summary>
        /// Starts a Normal game and builds the Settlement scene once it is loaded.
        /// </summary>
        static void EnterSettlement()
        {
            Press("NormalButton");
            // 0.2 s covers the 0.12 s that the load needs.
            Engine.Run(0.2f);
            // Built after the load, which would otherwise drop these objects.
            Program.Settlement();
            // One frame gives the new behaviours their Start.
            Engine.Step();
        }


        /// <summary>
        /// Takes the item in a slot into use through the inventory view.
        /// </summary>
        static void Select(string slot)
        {
            Press("InventoryButton");
            // The view gets a frame after opening before the slot is pressed.
            Engine.Step();
            Press(slot);
            // 0.2 s lets the view close again, which takes about 0.1 s after a selection.
            Engine.Run(0.2f);
        }


        /// <summary>
        /// Clicks an interactable and returns the text of the dialog that it shows, then dismisses
        /// the dialog.
        /// </summary>
        static string Click(string name)
        {
            // Only the press is sent, with no hover. The text is read before DialogButton hides
            // it, because Find would not see it afterwards, and a click that opens no dialog makes
            // this line throw.
            Engine.Mouse(GameObject.Find(name), "OnMouseDown");
            var text = GameObject.Find("DialogText").GetComponent<Text>().text;
            Press("DialogButton");
            return text;
        }
    }
}
