// The host's part, as the game's scene and prefab files would hold it: the prefabs that the scripts load or
// are given, and the scenes "Menu", "Game", "menu" and "game" in build order. Stats are placeholders, art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The buttons of the current scene: each name with the objects a player presses and what their onClick does.
    public static Dictionary<string, List<KeyValuePair<GameObject, Action<int>>>> buttons = new Dictionary<string, List<KeyValuePair<GameObject, Action<int>>>>();

    /// <summary>
    /// Kept so that BuildGame can hand the same two prefabs to the hero, the archers and the
    /// catapults.
    /// </summary>
    static GameObject arrowPrefab;
    static GameObject bombPrefab;
    static bool registered;

    public static void Register()
    {
        // Register runs only once per process, so calling Start again, for example to load another
        // scene, does not add the resources and scenes a second time.
        if (registered) return;
        registered = true;

        // Each level prefab gets its own script type; the index is padded to two digits, so i = 3
        // gives "Levels/_Level03" and an object named "_Level03".
        Type[] levels = { typeof(Level00), typeof(Level01), typeof(Level02), typeof(Level03), typeof(Level04),
            typeof(Level05), typeof(Level06), typeof(Level07), typeof(Level08), typeof(Level09) };
        for (int i = 0; i < levels.Length; i++)
        {
            Prefab("Levels/_Level" + i.ToString("D2")).AddComponent(levels[i]);
        }
        // Nine enemy kinds, Enemy_00 to Enemy_08.
        for (int i = 0; i < 9; i++)
        {
            EnemyPrefab(i);
        }

        GameObject music = Prefab("MusicPlayer");
        var musicSource = music.AddComponent<AudioSource>();
        musicSource.loop = true;
        musicSource.clip = Clip("music");
        // The music player is given the looping source made just above, with the "music" clip.
        music.AddComponent<MusicPlayer>().audioSource = musicSource;
        foreach (string sound in new[] { "bow", "catapult", "death", "wallhit", "wallcrash" })
        {
            Engine.AddResource("Sounds/" + sound, Clip(sound));
        }

        arrowPrefab = Prefab("Arrow");
        arrowPrefab.AddComponent<Arrow>().speed = 40f;
        bombPrefab = Prefab("Bomb");
        bombPrefab.AddComponent<Bomb>().speed = 30f;

        // The names are compared exactly when a level is loaded by name, so "Menu" and "menu" are
        // separate scenes.
        AddScene("Menu", BuildMenu);
        AddScene("Game", BuildGame);
        AddScene("menu", BuildLevelMenu);
        AddScene("game", BuildLevelGame);
    }

    // Prefabs //////////////////////////////////////////////////

    static GameObject Prefab(string path)
    {
        // The object takes the last part of the path as its name: "Enemies/Enemy_02" gives
        // "Enemy_02". A path with no slash gives -1 + 1 = 0 here, so the whole path is the name.
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Engine.AddResource(path, go);
        return go;
    }

    static void EnemyPrefab(int number)
    {
        GameObject go = Prefab("Enemies/Enemy_" + number.ToString("D2"));
        go.tag = "Enemy";
        go.layer = 15;
        var enemy = go.AddComponent<Enemy>();
        enemy.charController = go.AddComponent<CharacterController>();
        enemy.anim = go.AddComponent<Animation>();
        // Stats grow with the number: Enemy_00 has 80 health and attack 10, and Enemy_08 has 80 +
        // 480 = 560 health and attack 50. Health starts full.
        enemy.maxHealth = enemy.health = 80 + 60 * number;
        enemy.attackPower = 10 + 5 * number;
        enemy.attackDelay = 1f;
        enemy.speed = 3f;
        enemy.nextPointDistance = 1f;
        enemy.staingTimeForForReserchNewPath = 2f;
        enemy.diastnceForResetTimer = 0.5f;
    }

    static AudioClip Clip(string name)
    {
        var clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    static Sprite Blank(string name)
    {
        var sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    // Scene parts //////////////////////////////////////////////////

    static void AddScene(string name, Action build)
    {
        Engine.AddScene(name, () =>
        {
            // The previous scene's presses are dropped before the new scene's build registers its
            // own, so a stale button can never be pressed.
            buttons.Clear();
            build();
        });
    }

    static GameObject Child(GameObject parent, string name, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        // A null parent leaves the new object at the root of the scene.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.position = position;
        return go;
    }

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        // A hidden object starts inactive, so buttons under it cannot be pressed until something
        // activates it.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The button is registered under its own name, and onClick receives the number typed after the
    /// name in a click command.
    /// </summary>
    static GameObject Button(GameObject parent, string name, Action<int> onClick)
    {
        GameObject button = Child(parent, name);
        List<KeyValuePair<GameObject, Action<int>>> presses;
        if (!buttons.TryGetValue(name, out presses))
        {
            buttons[name] = presses = new List<KeyValuePair<GameObject, Action<int>>>();
        }
        presses.Add(new KeyValuePair<GameObject, Action<int>>(button, onClick));
        return button;
    }

    static SphereCollider Trigger(GameObject go, float radius)
    {
        var trigger = go.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        return trigger;
    }

    // Scenes //////////////////////////////////////////////////

    static void BuildMenu()
    {
        new GameObject("ADS").AddComponent<TorroRenADS>();
        var menu = new GameObject("Menu").AddComponent<Menu>();
        // The menu's actions ignore the click number.
        menu.newGameButton = Button(menu.gameObject, "NewGame", n => menu.NewGame());
        menu.continueButton = Button(menu.gameObject, "Continue", n => menu.Continue());
    }

    static void BuildGame()
    {
        new GameObject("ADS").AddComponent<TorroRenADS>();
        new GameObject("SoundPlayer").AddComponent<SoundPlayer>();

        var game = new GameObject("Game").AddComponent<Game>();
        game.screenGame = new GameObject("ScreenGame");
        game.screenPause = new GameObject("ScreenPause");
        game.screenWin = new GameObject("ScreenWin");
        game.screenLose = new GameObject("ScreenLose");
        game.screenEndGame = new GameObject("ScreenEndGame");
        // Two buttons share the name "Pause": the one on the game screen and the one on the pause
        // screen. Click presses whichever screen is active, and both call the same Pause method.
        Button(game.screenGame, "Pause", n => game.Pause());
        Button(game.screenPause, "Pause", n => game.Pause());
        Button(game.screenPause, "Restart", n => game.Restart());
        Button(game.screenLose, "Restart", n => game.Restart());
        Button(game.screenWin, "NextLevel", n => game.NextLevel());
        foreach (GameObject screen in new[] { game.screenPause, game.screenWin, game.screenLose, game.screenEndGame })
        {
            Button(screen, "MainMenu", n => game.MainMenu());
        }
        // The field names are used as the Game script spells them.
        game.heroUpgradeButton = Upgrade(game.screenWin, "Hero", UpgradeButton.UpgradeType.Hero);
        game.towerUbgradeButton = Upgrade(game.screenWin, "Tower", UpgradeButton.UpgradeType.Tower);
        game.archersUbgradeButton = Upgrade(game.screenWin, "Archers", UpgradeButton.UpgradeType.Archers);
        game.catapultsUbgradeButton = Upgrade(game.screenWin, "Catapult", UpgradeButton.UpgradeType.Catapult);

        // BigLabel is a child of the label object, while SmallLabel sits beside it on the game
        // screen.
        var label = Child(game.screenGame, "LevelLabel").AddComponent<LevelLabel>();
        label.smallLabel = Child(game.screenGame, "SmallLabel").AddComponent<Text>();
        label.bigLabel = Child(label.gameObject, "BigLabel").AddComponent<Text>();

        GameObject towerObject = Child(null, "Tower");
        towerObject.tag = "Tower";
        Trigger(towerObject, 5f);
        game.tower = towerObject.AddComponent<Tower>();
        game.tower.healthBar = Child(game.screenGame, "TowerHealth").AddComponent<Image>();

        // The hero stands on the tower, 6 units up, with its right hand just above it.
        GameObject hero = Child(towerObject, "Hero", new Vector3(0f, 6f, 0f));
        game.player = hero.AddComponent<PlayerAttack>();
        game.player.anim = hero.AddComponent<Animation>();
        game.player.rightHand = Child(hero, "RightHand", new Vector3(0.5f, 7.5f, 0f)).transform;
        game.player.arrowPrefab = arrowPrefab;
        game.player.attackDelay = 0.5f;
        // The host's swipes travel 400 units, more than this minimum, so each of them counts as a
        // shot.
        game.player.minSwipeLength = 100f;

        // Right at +z, Left at -z, Top at -x, Bottom at +x, as PlayerAttack.Swipe aims.
        string[] sides = { "Right", "Left", "Top", "Bottom" };
        Vector3[] directions = { Vector3.forward, Vector3.forward * -1f, Vector3.right * -1f, Vector3.right };
        var spawnPoints = new Transform[4];
        game.walls = new Wall[4];
        game.archers = new Archer[4];
        // Index i ties the arrays together: 0 is Right, 1 Left, 2 Top and 3 Bottom, both in
        // game.walls and game.archers and in the spawn points assigned after the loop.
        for (int i = 0; i < 4; i++)
        {
            // Each wall stands 14 units out along its direction, so the right wall is at (0, 0,
            // 14) and the top wall at (-14, 0, 0).
            Vector3 place = directions[i] * 14f;
            GameObject wallObject = Child(null, "Wall" + sides[i], place);
            wallObject.tag = "Wall";
            Wall wall = wallObject.AddComponent<Wall>();
            wall.trigger = Trigger(wallObject, 9f);
            // The gate is placed at the wall's own position.
            GameObject gate = Child(wallObject, "Gate", place);
            wall.gateCollider = gate.AddComponent<SphereCollider>();
            gate.AddComponent<MeshRenderer>();
            wall.gates = new[] { gate.transform };
            game.walls[i] = wall;

            // An archer stands 3 units above its wall and holds its hand 4.5 units up, where
            // arrows start.
            GameObject archerObject = Child(wallObject, "Archer", place + Vector3.up * 3f);
            Archer archer = archerObject.AddComponent<Archer>();
            archer.trigger = Trigger(archerObject, 0f);
            archer.anim = archerObject.AddComponent<Animation>();
            archer.rightHand = Child(archerObject, "RightHand", place + Vector3.up * 4.5f).transform;
            archer.arrowPrefab = arrowPrefab;
            archer.attackDistance = 25f;
            game.archers[i] = archer;

            // Spawn points are 60 units out on the same side as their wall, for example (0, 0, 60)
            // for Right, and are turned to face the centre.
            spawnPoints[i] = Child(null, "SpawnPoint" + sides[i], directions[i] * 60f).transform;
            spawnPoints[i].LookAt(Vector3.zero);
        }
        game.spawnPointRight = spawnPoints[0];
        game.spawnPointLeft = spawnPoints[1];
        game.spawnPointTop = spawnPoints[2];
        game.spawnPointBottom = spawnPoints[3];

        game.catapults = new Catapult[2];
        for (int i = 0; i < 2; i++)
        {
            // The two catapults sit on opposite sides of the centre, at (4, 0, 4) and (-4, 0, -4).
            Vector3 place = new Vector3(4f, 0f, 4f) * (i == 0 ? 1f : -1f);
            GameObject catapultObject = Child(null, "Catapult" + (i + 1), place);
            Catapult catapult = catapultObject.AddComponent<Catapult>();
            catapult.trigger = Trigger(catapultObject, 0f);
            catapult.anim = catapultObject.AddComponent<Animation>();
            catapult.bombPlace = Child(catapultObject, "BombPlace", place + Vector3.up * 2f).transform;
            catapult.bombPrefab = bombPrefab;
            // A catapult can attack out to 45 units; nearAttackDistance is 16 and
            // explosionDistance is 5.
            catapult.attackDistance = 45f;
            catapult.nearAttackDistance = 16f;
            catapult.explosionDistance = 5f;
            game.catapults[i] = catapult;
        }
    }

    static UpgradeButton Upgrade(GameObject screen, string name, UpgradeButton.UpgradeType type)
    {
        UpgradeButton upgrade = null;
        // The closure reads the variable upgrade only when the button is clicked, and by then it
        // has been set to the component added on the next line.
        GameObject button = Button(screen, name, n => upgrade.Select());
        upgrade = button.AddComponent<UpgradeButton>();
        upgrade.type = type;
        upgrade.background = button.AddComponent<Image>();
        upgrade.text = Child(button, "Label").AddComponent<Text>();
        return upgrade;
    }

    static void BuildLevelMenu()
    {
        var manager = new GameObject("LevelMenu").AddComponent<MenuGameController>();
        manager.screenMenu = new GameObject("ScreenMenu");
        // The levels screen starts hidden; the Levels button below shows it and hides the menu
        // screen.
        manager.screenLevels = Hidden("ScreenLevels");
        Button(manager.screenMenu, "Levels", n =>
        {
            manager.screenLevels.SetActive(true);
            manager.screenMenu.SetActive(false);
        });
        // Four star sprites, named for 0 to 3 stars.
        manager.starsImg = new[] { Blank("stars0"), Blank("stars1"), Blank("stars2"), Blank("stars3") };
        manager.lvlOpen = Blank("open");
        manager.lvlBlock = Blank("locked");
        manager.maxLevel = 10;
        manager.levelsOpen = new bool[10];
        manager.lvlButtons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // The loop variable is copied because a for loop's variable is shared by all
            // iterations; without the copy every closure would see its final value, and each
            // button would call LoadLevel(11). With the copy, Level1 loads 1 and Level10 loads 10.
            int level = i + 1;
            GameObject button = Button(manager.screenLevels, "Level" + level, n => manager.LoadLevel(level));
            button.AddComponent<Image>();
            Child(button, "stars").AddComponent<Image>();
            Child(button, "label").AddComponent<Text>().text = level.ToString();
            manager.lvlButtons[i] = button;
        }
        manager.playerStarsText = Child(manager.screenLevels, "PlayerStars").AddComponent<Text>();
    }

    static void BuildLevelGame()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.playerInfo = new GameManager.PlayerInfo();
        manager.screenGame = new GameObject("ScreenGame");
        // Only the game screen starts active; the pause, win and lose screens start hidden.
        manager.screenPause = Hidden("ScreenPause");
        manager.screenWin = Hidden("ScreenWin");
        manager.screenLose = Hidden("ScreenLose");
        Button(manager.screenGame, "Pause", n => manager.SetPause());
        Button(manager.screenPause, "Play", n => manager.SetPlay());
        // The pause, win and lose screens each get Restart, Menu and Levels buttons; Click presses
        // the one on the screen that is active.
        foreach (GameObject screen in new[] { manager.screenPause, manager.screenWin, manager.screenLose })
        {
            Button(screen, "Restart", n => manager.SetRestart());
            Button(screen, "Menu", n => manager.SetMenuScreen());
            Button(screen, "Levels", n => manager.SetLevelScreen());
        }
        manager.starsSprite = new[] { Blank("star1"), Blank("star2"), Blank("star3") };
        manager.starsImg = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            manager.starsImg[i] = Child(manager.screenWin, "Star" + (i + 1)).AddComponent<Image>();
        }
        Child(manager.screenWin, "scoreText").AddComponent<Text>();

        // The calls that a level script would make.
        Button(manager.gameObject, "Score", n => manager.AddScore(n));
        Button(manager.gameObject, "Win", n => manager.SetWin(n));
        Button(manager.gameObject, "Lose", n => manager.SetLose());
    }
}
