/*
 * Runs one battle scene as a singleton. It owns the game state, which sets the time scale and the
 * visible screen, loads the current level prefab, and applies the saved upgrade levels to the
 * hero, tower, walls, archers and catapults. Awake reads the level and upgrade values from
 * PlayerPrefs and wires the Level component; Start then turns those values into stats from the
 * GameStats tables. NextLevel writes the chosen upgrade and the next level index back to
 * PlayerPrefs and reloads the scene, so progress moves between levels only through PlayerPrefs.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public int level;

    /// <summary>
    /// Upgrade levels read in Awake, turned into stats in Start and incremented in NextLevel.
    /// </summary>
    int heroLvl;
    int towerLvl;
    int archersLvl;
    int catapultsLvl;

    public enum GameState { Game, Pause, Win, Lose };
    /// <summary>
    /// Set in Awake, so other scripts can read State from their own update loops.
    /// </summary>
    public static Game Instance;
    GameState _state;

    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;
    public GameObject screenEndGame;


    public Tower tower;
    public Transform spawnPointLeft;
    public Transform spawnPointRight;
    public Transform spawnPointTop;
    public Transform spawnPointBottom;
    public UpgradeButton heroUpgradeButton;
    public UpgradeButton towerUbgradeButton;
    public UpgradeButton archersUbgradeButton;
    public UpgradeButton catapultsUbgradeButton;

    public PlayerAttack player;
    public Archer[] archers;
    public Catapult[] catapults;
    public Wall[] walls;

    //Свойство для GameState
    public GameState State
    {
        get
        {
            return _state;
        }

        // Only Pause stops time, which also halts FixedUpdate; every assignment refreshes the
        // screens.
        set
        {
            _state = value;
            switch (value)
            {
                case GameState.Game: Time.timeScale = 1; break;
                case GameState.Pause: Time.timeScale = 0; break;
                case GameState.Win: Time.timeScale = 1; break;
                case GameState.Lose: Time.timeScale = 1; break;
            }

            ResetGUI(value);
        }
    }

    void Awake()
    {
        Instance = this;
        // Set before level is loaded; harmless, because in the Game state the screens that depend
        // on level stay hidden.
        State = GameState.Game;

        //Завантаження рівня
        level = PlayerPrefs.GetInt("CurrentLevel", 0);

        //Character stats, lvl
        heroLvl = PlayerPrefs.GetInt("Hero", 1);
        // Hero defaults to 1 because its table is indexed by level minus one; the others default
        // to 0.
        towerLvl = PlayerPrefs.GetInt("Tower", 0);
        archersLvl = PlayerPrefs.GetInt("Archers", 0);
        catapultsLvl = PlayerPrefs.GetInt("Catapults", 0);

        // The D2 format pads the index, so level 3 loads "Levels/_Level03".
        GameObject obj = (GameObject)Instantiate(Resources.Load("Levels/_Level" + level.ToString("D2")));
        var sc = obj.GetComponent<Level>();
        sc.tower = tower;
        sc.towerTForm = tower.transform;
        sc.spawnPointLeft = spawnPointLeft;
        sc.spawnPointRight = spawnPointRight;
        sc.spawnPointBottom = spawnPointBottom;
        sc.spawnPointTop = spawnPointTop;

        //Очищуємо UpgradeButton.selected
        if (UpgradeButton.selected != null)
        {
            UpgradeButton.selected.UnSelect();
            UpgradeButton.selected = null;
        }
    }

    void Start() 
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //Апгрейди
        heroUpgradeButton.level = heroLvl;
        heroUpgradeButton.UnSelect();
        towerUbgradeButton.level = towerLvl;
        towerUbgradeButton.UnSelect();
        archersUbgradeButton.level = archersLvl;
        archersUbgradeButton.UnSelect();
        catapultsUbgradeButton.level = catapultsLvl;
        catapultsUbgradeButton.UnSelect();

        //Лабуємося зі статами
        player.attackPower = GameStats.HeroAttacks[heroLvl - 1];
        tower.maxHealth = tower.health = GameStats.TowerHPs[towerLvl];
        foreach (var wall in walls)
        {
            wall.maxHealth = wall.health = GameStats.WallHPs[towerLvl];
        }
        // Level 0 hides the units; level n reads table index n-1.
        if (archersLvl < 1)
        {
            foreach (var archer in archers)
            {
                archer.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (var archer in archers)
            {
                archer.attackDelay = GameStats.ArcherDelays[archersLvl - 1];
                archer.attackPower = GameStats.ArcherAttacks[archersLvl - 1];
            }
        }
        if (catapultsLvl < 1)
        {
            foreach (var catapult in catapults)
            {
                catapult.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (var catapult in catapults)
            {
                catapult.attackDelay = GameStats.CatapultDelays[catapultsLvl - 1];
                catapult.attackPower = GameStats.CatapultAttacks[catapultsLvl - 1];
                // Splash damage is a third of the attack, rounded: 10 gives 3.3, which rounds to
                // 3.
                catapult.explosionPower = Mathf.RoundToInt(0.33f * GameStats.CatapultAttacks[catapultsLvl - 1]);
            }
        }


        MusicPlayer.Instance.Stop();
    }

    //Задаємо GUI по GameState
    private void ResetGUI(GameState gState)
    {
        screenGame.SetActive(gState == GameState.Game);
        screenPause.SetActive(gState == GameState.Pause);
        // Win shows the next-level screen while levels remain, else the end screen; with maxLevel
        // 10, winning level 9 gives 10 >= 10, so the end screen shows.
        screenWin.SetActive(gState == GameState.Win && (level + 1 < GameStats.maxLevel));
        screenEndGame.SetActive((gState == GameState.Win && (level + 1 >= GameStats.maxLevel)));
        screenLose.SetActive(gState == GameState.Lose);
    }

    public void Pause()
    {
        if (State == GameState.Game)
        {
            State = GameState.Pause;

            // Integer Range excludes its maximum, so 0 to 3 gives a one-in-four chance of showing
            // an ad.
            if(Random.Range(0, 4) == 1)
            {
                GameObject.Find("ADS").GetComponent<TorroRenADS>().ShowAdsNow();
                Debug.Log("Show ads...");
            }
        }
        else if (State == GameState.Pause)
        {
            State = GameState.Game;
        }
    }

    public void Restart()
    {
        // Reloading the scene runs Awake again, which picks up any values just saved to
        // PlayerPrefs.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        Application.LoadLevel("Menu");
    }

    public void NextLevel()
    {
        //Перевірка на вибір пункту покращення перед переходом на нвий рівень
        if (UpgradeButton.selected == null)
        {
            return;
        }

        //Покращуємо пункт якщо вибрали його
        switch (UpgradeButton.selected.type)
        {
            case UpgradeButton.UpgradeType.Hero: PlayerPrefs.SetInt("Hero", heroLvl + 1); break;
            case UpgradeButton.UpgradeType.Tower: PlayerPrefs.SetInt("Tower", towerLvl + 1); break;
            case UpgradeButton.UpgradeType.Archers: PlayerPrefs.SetInt("Archers", archersLvl + 1); break;
            case UpgradeButton.UpgradeType.Catapult: PlayerPrefs.SetInt("Catapults", catapultsLvl + 1); break;
        }

        //Виставляємо наступний рівень
        PlayerPrefs.SetInt("CurrentLevel", level + 1);

        //Перезавантаження рівня
        Restart();
    }
	
	void Update ()
    {
	    // Escape toggles pause during play, returns to the menu after a loss, and is ignored after
	    // a win.
	    switch(_state)
        {
            case GameState.Game:
                if(Input.GetKeyDown(KeyCode.Escape))
                {
                    State = GameState.Pause;
                }
                break;
            case GameState.Pause:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    State = GameState.Game;
                }
                break;
            case GameState.Win:
                break;
            case GameState.Lose:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    MainMenu();
                }
                break;
        }
	}
}
