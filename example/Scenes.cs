// The host's part: builds the game's two scenes in code, in place of the Unity scene files, and
// wires the scripts' fields. Art is blank.
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene 0 is built by game below and scene 1 by a lambda that makes a single PayMenu object
/// carrying Pay; Host calls whichever builder is registered for the index of a pending load.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scene builders, loads scene 0 and runs its Start.</summary>
    public static void start()
    {
        // Host.reset destroys everything from a previous run, kept objects included, and sets
        // timeScale back to 1, so start always begins from an empty world.
        Host.reset();
        Host.registerScene(0, game);
        Host.registerScene(1, () => make("PayMenu").AddComponent<Pay>());
        SceneManager.LoadScene(0);
        // Host builds a pending scene only at the end of runFrame, so this first frame finds no
        // behaviours, then runs game and Awake for the new active objects; the second frame gives
        // them Start and a first Update. Both frames last 0 seconds, so deltaTime is 0, the
        // accumulator that reset cleared stays below one physics step and no body moves.
        Host.runFrame(0);
        Host.runFrame(0);
    }

    /// <summary>
    /// Parents with worldPositionStays false, so x and y are local to parent, or world coordinates
    /// when parent is null; the active flag is applied last, and an object under an inactive parent
    /// stays inactive in the hierarchy whatever its flag.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform, false);
        made.transform.localPosition = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Returns the new component rather than its object, so callers that need the object take
    /// .gameObject, as for TapFeedback and Clouds.
    /// </summary>
    static T add<T>(string name, GameObject parent, float x = 0, float y = 0, bool active = true) where T : Component
        => make(name, parent, x, y, active).AddComponent<T>();

    /// <summary>
    /// Leaving value empty gives labels such as Height, Speed and Gold no text until something sets
    /// it; fixed captions such as GOAL or SCORE pass their text here.
    /// </summary>
    static Text text(string name, GameObject parent, float x, float y, string value = "", bool active = true)
    {
        var label = add<Text>(name, parent, x, y, active);
        label.text = value;
        return label;
    }

    /// <summary>
    /// A trigger on either side makes Host.enter send OnTriggerEnter2D to both objects' behaviours;
    /// with neither a trigger it sends OnCollisionEnter2D with a Collision2D naming the other
    /// collider.
    /// </summary>
    static Collider2D box(GameObject owner, float width, float height, bool trigger = false)
    {
        var collider = owner.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return collider;
    }

    /// <summary>
    /// Makes empty children in the order given, so GetChild(i) picks the i-th name, and returns the
    /// parent for chaining, as with HeightGoal and BestLine, where GetChild(2) is Cleared or
    /// NewBest.
    /// </summary>
    static GameObject children(GameObject parent, params string[] names)
    {
        foreach (var name in names) make(name, parent);
        return parent;
    }

    static void game()
    {
        // Prefabs is an inactive root, so every template under it is inactive in the hierarchy:
        // Host's wake and each skip the MoneyCollect behaviour on it, and physicsStep leaves its
        // trigger box out of the active colliders.
        var prefabs = make("Prefabs", active: false);
        var moneyUI = text("MoneyUI", prefabs, 0, 0);
        var moneyCollect = make("MoneyCollect", prefabs);
        moneyCollect.AddComponent<TextMesh>();
        // A 3 by 3 trigger, so a body that overlaps it causes OnTriggerEnter2D rather than a
        // collision message.
        box(moneyCollect, 3, 3, true);
        moneyCollect.AddComponent<MoneyCollect>().moneyUIPrefab = moneyUI.gameObject;
        var heightGoal = make("HeightGoal", prefabs);
        heightGoal.AddComponent<TextMesh>();
        children(heightGoal, "Line", "Flag", "Cleared").transform.GetChild(2).gameObject.SetActive(false);
        var tapFeedback = add<Image>("TapFeedback", prefabs).gameObject;
        var clouds = add<SpriteRenderer>("Clouds", prefabs).gameObject;

        // The camera starts at the origin with half-height 8.5, so Program.show lists a TextMesh
        // only while its y is within 8.5 units of the camera's; BestLine's BEST at y 0 is listed
        // from the start.
        var camera = add<Camera>("Main Camera", null, 0, 0);
        camera.orthographicSize = 8.5f;
        var sky = add<SpriteRenderer>("Sky", null).gameObject;
        // Ground has a collider but no Rigidbody2D, so physicsStep never treats it as the moving
        // side; a contact with it is found only when a simulated body such as Player overlaps it.
        box(make("Ground", null, 0, -1.5f), 100, 2);
        var bestLine = make("BestLine");
        bestLine.AddComponent<TextMesh>().text = "BEST";
        children(bestLine, "Line", "Label", "NewBest").transform.GetChild(2).gameObject.SetActive(false);
        var fireworks = make("Fireworks");
        var tapSpot = make("TapSpot", active: false);
        var tutorialHand = make("TutorialHand");

        var playerObject = make("Player", null, 0, 1);
        // With simulated false, physicsStep skips this body: Player gets no gravity and is never
        // the moving side of a contact check until something sets simulated true.
        playerObject.AddComponent<Rigidbody2D>().simulated = false;
        box(playerObject, 1, 2);
        children(playerObject, "Body");
        children(make("Effects", playerObject), "Glow", "Sparks", "Wind", "Burst");
        var wingStages = add<SpriteRenderer>("WingStages", playerObject).gameObject;
        var leftWing = make("LeftWing", playerObject);
        // The wings start splayed at +70 and -70 degrees about z, while LeftWingGoal and
        // RightWingGoal, made further down, start unrotated.
        leftWing.transform.localRotation = Quaternion.Euler(0, 0, 70);
        var rightWing = make("RightWing", playerObject);
        rightWing.transform.localRotation = Quaternion.Euler(0, 0, -70);
        var trails = new List<GameObject>();
        // Trail0 to Trail2 start inactive and go to Player together as one list.
        for (int i = 0; i < 3; i++) trails.Add(add<ParticleSystem>("Trail" + i, playerObject, active: false).gameObject);

        var bar = make("Bar", null, -2.164f, 0);
        // As a child at local y 3.3 of Bar, Tone starts at world (-2.164, 3.3), above Plank at
        // (-2.2, 0); like Player, its body starts unsimulated.
        var tone = make("Tone", bar, 0, 3.3f);
        tone.AddComponent<Rigidbody2D>().simulated = false;
        box(tone, 1, 1);
        children(tone, "Weight", "Shine", "Impact", "Glow");
        // Hides Impact and Glow, the third and fourth children, and leaves Weight and Shine shown.
        tone.transform.GetChild(2).gameObject.SetActive(false);
        tone.transform.GetChild(3).gameObject.SetActive(false);
        var plankObject = make("Plank", null, -2.2f, 0);
        box(plankObject, 3, 0.4f);

        var levelStartCanvas = make("LevelStartCanvas");
        var levelNumber = text("LevelNumber", levelStartCanvas, 0, 600);
        var startMoney = text("StartMoney", levelStartCanvas, 0, 500);
        var upgradeButtons = new[] { "LauncherUpgrade", "WingsUpgrade", "GravityUpgrade" };

        // GameplayCanvas starts inactive, so its texts are off and the LevelUI added to it later
        // gets no Awake, Start or Update until the canvas is activated; LevelStartCanvas starts
        // active with its upgrade buttons.
        var gameplayCanvas = make("GameplayCanvas", active: false);
        var heightText = text("Height", gameplayCanvas, -400, 900);
        var speedText = text("Speed", gameplayCanvas, -400, 850);
        var goldText = text("Gold", gameplayCanvas, 400, 900);
        var boosts = make("Boosts", gameplayCanvas, 0, -700);
        // Boost0 to Boost2 sit at local x 0, 100 and 200.
        for (int i = 0; i < 3; i++) add<Image>("Boost" + i, boosts, i * 100);
        var tapTap = make("TapTap", gameplayCanvas, active: false);
        text("Label", tapTap, 0, 100, "TAP TAP!");
        add<Image>("Fill", tapTap);
        make("Frame", tapTap);
        var stages = make("Stages", tapTap);
        foreach (var stage in new[] { "Stage1", "Stage2", "Stage3", "Stage4" }) make(stage, stages, active: false);
        var textFeedback = make("TextFeedback", gameplayCanvas, 0, 300);
        // One hidden label per grade, each showing its grade with an exclamation mark, such as
        // PERFECT!.
        foreach (var grade in new[] { "OK", "GOOD", "GREAT", "PERFECT" }) text(grade, textFeedback, 0, 0, grade + "!", false);
        var newBest = text("NewBestUI", gameplayCanvas, 0, 700, "NEW BEST!", false).gameObject;
        var levelBar = add<Image>("LevelBarFill", gameplayCanvas, -400, 800);
        // The bar starts 0 wide and 40 high.
        levelBar.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(0, 40);
        var current = make("Current", gameplayCanvas, 54, 760);
        var best = make("Best", gameplayCanvas, 42, 760, false);
        text("BestHeight", best, 0, 0);
        var goal = make("Goal", gameplayCanvas, 854, 800);
        add<Image>("GoalIcon", goal);
        text("GoalLabel", goal, 0, 0, "GOAL");

        var levelEndCanvas = make("LevelEndCanvas", active: false);
        add<Image>("Fade", levelEndCanvas).color = new Color(0, 0, 0, 0);
        text("ScoreLabel", levelEndCanvas, 0, 300, "SCORE");
        text("Score", levelEndCanvas, 0, 200);
        text("BestScore", levelEndCanvas, 0, 0);
        text("BestLabel", levelEndCanvas, 0, 100, "BEST");
        var playAgain = add<Button>("PlayAgain", levelEndCanvas, 0, -400);
        text("NewBestBadge", levelEndCanvas, 0, 400, "NEW BEST!", false);

        // The scripts, in the order of their updates.
        var player = playerObject.AddComponent<Player>();
        player.heightText = heightText;
        player.speedText = speedText;
        player.trails = trails;
        player.boosts = boosts;
        player.tapGainAmount = new float[] { 10, 8, 6, 5, 4 };
        player.bestLine = bestLine;
        player.leftWing = leftWing;
        player.leftWingGoal = make("LeftWingGoal", playerObject);
        player.rightWing = rightWing;
        player.rightWingGoal = make("RightWingGoal", playerObject);
        player.gameplayCanvas = gameplayCanvas;
        player.levelEndCanvas = levelEndCanvas;
        player.tapTap = tapTap;
        player.wingStages = wingStages;
        // Five wing sprites to go with the five gain values above; the sprites are blank and
        // differ only by name, WingStage0 to WingStage4.
        player.wingStagesSprites = new Sprite[5];
        for (int i = 0; i < 5; i++) player.wingStagesSprites[i] = new Sprite { name = "WingStage" + i };
        player.newBestUI = newBest;
        player.tapFeedbackPrefab = tapFeedback;
        player.moneyUIPrefab = moneyUI.gameObject;
        player.moneyCollectPrefab = moneyCollect;
        player.levelHeightList = new List<float> { 100, 250, 500 };
        player.levelHeightIncrement = 0.5f;
        player.heightGoalPrefab = heightGoal;
        player.tutorialHand = tutorialHand;

        // Launcher is given the Player component itself, while CameraFollow and GameController
        // below are given Player's GameObject.
        var launcher = bar.AddComponent<Launcher>();
        launcher.tone = tone;
        launcher.player = player;
        launcher.textFeedback = textFeedback;
        launcher.fireworks = fireworks;
        launcher.tapSpot = tapSpot;
        launcher.moneyUIPrefab = moneyUI.gameObject;
        // Launcher takes the gameplay canvas as its Transform, unlike Player, which took the
        // GameObject.
        launcher.gameplayCanvas = gameplayCanvas.transform;
        launcher.levelStartCanvas = levelStartCanvas;
        launcher.tutorialHand = tutorialHand;

        plankObject.AddComponent<Plank>().player = player;
        camera.gameObject.AddComponent<CameraFollow>().player = playerObject;
        var controller = make("GameController").AddComponent<GameController>();
        controller.skyBG = sky;
        controller.player = playerObject;
        controller.cloudsPrefab = clouds;

        var managers = make("Managers");
        // GoldSystem, UpgradeSystem and SoundMananger share the Managers object; each cost list
        // has three steps, such as 50, 100 and 200 for wings.
        managers.AddComponent<GoldSystem>().goldText = goldText;
        var upgrades = managers.AddComponent<UpgradeSystem>();
        upgrades.launcherCost = new[] { 50, 100, 200 };
        upgrades.wingsCost = new[] { 50, 100, 200 };
        upgrades.gravityCost = new[] { 60, 120, 240 };
        upgrades.ratios = new[] { 20, 20, 10 };
        for (int i = 0; i < 3; i++)
        {
            // Button i is named upgradeButtons[i] and placed at x (i - 1) * 300, so
            // LauncherUpgrade, WingsUpgrade and GravityUpgrade sit at -300, 0 and 300, each with
            // index i and its own Level, Cost and Icon children.
            var button = add<Button>(upgradeButtons[i], levelStartCanvas, (i - 1) * 300, -600).gameObject;
            var upgrade = button.AddComponent<UpgradeButton>();
            upgrade.index = i;
            // Every upgrade button has children named Level and Cost, so those names repeat;
            // Program's click looks only at Button names, and the four buttons here, these three
            // and PlayAgain, all have different names.
            upgrade.levelText = text("Level", button, 0, 50);
            upgrade.costText = text("Cost", button, 0, -50);
            add<Image>("Icon", button);
        }
        var levelUI = gameplayCanvas.AddComponent<LevelUI>();
        levelUI.levelBarFill = levelBar;
        levelUI.levelLabel = text("LevelLabel", gameplayCanvas, -400, 760);
        levelUI.goalText = text("GoalHeight", gameplayCanvas, 854, 760);
        levelUI.current = current;
        levelUI.best = best;
        levelUI.goal = goal;
        var levelStart = levelStartCanvas.AddComponent<LevelStart>();
        levelStart.moneyText = startMoney;
        levelStart.levelText = levelNumber;
        playAgain.gameObject.AddComponent<PlayAgainButton>();

        var sounds = managers.AddComponent<SoundMananger>();
        // Three sounds, launch, coin and wind, each with an empty clip of the same name.
        sounds.sounds = new[] { "launch", "coin", "wind" }.Select(n => new Sound { name = n, clip = new AudioClip { name = n } }).ToArray();
        managers.AddComponent<FacebookSdkManager>();
    }
}
