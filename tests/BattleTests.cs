/*
 * Tests that start the Game scene with chosen saved values, such as the current level or upgrade
 * levels, then advance time by host commands or by Engine.Frame and Engine.Run, and check what the
 * scene does. They cover enemy waves and their march on walls and tower, hero swipes, archers and
 * catapults, the win, lose, pause and end screens, upgrade choice and its stats, and sounds. Each
 * test calls Start first. Restart, NextLevel and a second Start build a fresh Game, so tests read
 * Game.Instance again after them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Game scene, as the example builds it, run frame by frame.
public class BattleTests
{
    /// <summary>
    /// Returns the Game of the scene just started, after the given key and value pairs are applied
    /// through Play.Start.
    /// </summary>
    static Game Start(params (string key, int value)[] prefs)
    {
        Play.Start("Game", prefs);
        return Game.Instance;
    }

    /// <summary>
    /// Picks the enemy closest to a point in a straight line; First throws if there are no enemies.
    /// </summary>
    static Enemy Nearest(Vector3 place)
    {
        return Play.Enemies().OrderBy(enemy => Vector3.Distance(enemy.transform.position, place)).First();
    }

    /// <summary>
    /// Reads the named private AudioSource field of the sound player.
    /// </summary>
    static bool Playing(string source)
    {
        return Play.Private<AudioSource>(SoundPlayer.Instance, source).isPlaying;
    }

    [Fact]
    public void TheLevelOfCurrentLevelSendsWavesFromTheSpawnPointsUnderAFadingLabel()
    {
        // CurrentLevel counts from 0: a value of 1 loads the _Level01 prefab and labels the level
        // "Level 2".
        Game game = Start(("CurrentLevel", 1));
        Assert.NotNull(GameObject.Find("_Level01(Clone)"));
        Assert.Equal("Level 2", Play.Find<UnityEngine.UI.Text>("BigLabel").text);
        Assert.Empty(Play.Enemies());

        // After 3.1 seconds the first wave of 8 has arrived, and the shared enemy counter agrees
        // with the objects found.
        Play.Run("wait 3.1");
        Assert.Equal(8, Play.Enemies().Length);
        Assert.Equal(8, Enemy.enemyCount);
        // The first enemy stands within 1 unit of a point 3 units along -x from the right spawn
        // point.
        Vector3 spawn = game.spawnPointRight.position - 3 * Vector3.right;
        Assert.True(Vector3.Distance(Nearest(spawn).transform.position, spawn) < 1f);
        // By now the big label is gone, while the small one still names the level.
        Assert.Null(GameObject.Find("BigLabel"));
        Assert.Equal("Level 2", Play.Find<UnityEngine.UI.Text>("SmallLabel").text);

        // Enemies are killed every frame, for at most 10000 frames, until an Enemy_03 appears; the
        // enemies present then must all be turned as the right spawn point is.
        for (int i = 0; i < 10000 && GameObject.Find("Enemy_03(Clone)") == null; i++)
        {
            foreach (Enemy enemy in Play.Enemies()) enemy.Hit(100000);
            Engine.Frame();
        }
        Assert.All(Play.Enemies(), enemy => Assert.Equal(game.spawnPointRight.rotation, enemy.transform.rotation));
    }

    [Fact]
    public void EnemiesBatterTheirWallThenTheTowerAndIdleOnceItFalls()
    {
        Game game = Start();
        Wall right = game.walls[0];
        // At 14 seconds the first enemy on the right is between 20 and 40 units out on z and has
        // not yet hurt the wall, which still has 100 health.
        Play.Run("wait 14");
        Enemy first = Nearest(right.transform.position);
        Assert.Equal(100, right.health);
        Assert.True(first.transform.position.z < 40f && first.transform.position.z > 20f);

        // Three seconds later the wall is damaged while the enemy stays beyond z = 20, held at the
        // wall.
        Play.Run("wait 3");
        Assert.True(right.health < 100);
        Assert.True(first.transform.position.z > 20f);
        // Time runs one second at a time, for at most 60 seconds, until the wall crashes; until
        // then the tower keeps its full 1000 health.
        for (int i = 0; i < 60 && !right.isCrashed; i++) Engine.Run(1f);
        Assert.True(right.isCrashed);
        Assert.Equal(1000, game.tower.health);

        Play.Run("wait 8");
        Assert.True(game.tower.health < 1000);
        // The tower is left with 1 health so that it falls within the next two seconds.
        game.tower.health = 1;
        Play.Run("wait 2");
        Assert.True(game.tower.isCrashed);
        // Once the tower has fallen, every enemy plays Idle and stops moving.
        Assert.All(Play.Enemies(), enemy => Assert.Equal("Idle", enemy.anim.clip));
        Vector3 place = first.transform.position;
        Play.Run("wait 1");
        Assert.Equal(place, first.transform.position);
    }

    [Fact]
    public void ASwipeShootsTheNearestEnemyOnThatSideOrIntoTheField()
    {
        Game game = Start();
        // A swipe to the left sends an arrow along -z, staying within 0.6 of x = 0.
        Play.Run("wait 3.1", "swipe left", "wait 0.3");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        Play.Run("wait 0.2");
        Assert.True(arrow.transform.position.z < -1f && Mathf.Abs(arrow.transform.position.x) < 0.6f);

        Enemy enemy = Nearest(game.spawnPointRight.position);
        // The right-side enemy goes from 80 health to 40 after these two swipes, and one more
        // swipe kills it.
        Play.Run("swipe right", "swipe right", "wait 1");
        Assert.Equal(40, enemy.health);
        Play.Run("swipe right", "wait 1");
        Assert.True(enemy.isDead);
        // Dying removes the character controller at once; two seconds later the enemy object is
        // gone.
        Assert.True(enemy.charController == null);
        Play.Run("wait 2");
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData("up", -1, 0)]
    [InlineData("down", 1, 0)]
    [InlineData("left", 0, -1)]
    public void SwipeDirectionsAimAtTheirSides(string direction, int x, int z)
    {
        Start();
        Play.Run("wait 7");
        // The target is the enemy nearest that side's spawn point: "up" aims at -x (Top), "down"
        // at +x (Bottom) and "left" at -z, as the Scenes layout places them.
        Enemy target = Nearest(new Vector3(60 * x, 0, 60 * z));
        Play.Run("swipe " + direction, "wait 1.5");
        // Only the target loses health, from 80 to 40.
        Assert.All(Play.Enemies(), enemy => Assert.Equal(enemy == target ? 40 : 80, enemy.health));
    }

    [Fact]
    public void ASwipeShorterThanMinSwipeLengthDoesNotShoot()
    {
        Game game = Start();
        // A minimum of 1000 is longer than the host's 400-unit swipe, so no arrow appears.
        game.player.minSwipeLength = 1000f;
        Play.Run("wait 3.1", "swipe right", "wait 1");
        Assert.Null(GameObject.Find("Arrow(Clone)"));
    }

    [Fact]
    public void UpgradedArchersShootTheNearestEnemyInRange()
    {
        // Archers level 1 uses the first entry of ArcherAttacks.
        Game game = Start(("Archers", 1));
        Archer archer = game.archers[0];
        Assert.Equal(GameStats.ArcherAttacks[0], archer.attackPower);
        Play.Run("wait 9");
        Enemy first = Nearest(game.spawnPointRight.position);
        Assert.Equal(80, first.health);
        Play.Run("wait 2.5");
        // The first hit lands only once the enemy is within 25 units, the archer's attackDistance,
        // and no other enemy is hit.
        Assert.True(Vector3.Distance(first.transform.position, archer.transform.position) < 25f);
        Assert.Equal(80 - GameStats.ArcherAttacks[0], first.health);
        Assert.All(Play.Enemies().Where(enemy => enemy != first), enemy => Assert.Equal(80, enemy.health));
    }

    [Fact]
    public void CatapultsThrowBeyondTheirNearDistanceAndTheBlastHurtsNeighbours()
    {
        Game game = Start(("Catapults", 1));
        int attack = GameStats.CatapultAttacks[0];
        // The blast does a third of the direct damage, rounded: an attack of 30 would give 9.9, so
        // 10.
        int blast = Mathf.RoundToInt(0.33f * attack);
        Assert.Equal(attack, game.catapults[0].attackPower);
        Play.Run("wait 26");
        Enemy[] enemies = Play.Enemies();
        // Some enemy's loss is not a whole number of direct hits but is a whole number of blasts,
        // so blasts alone hurt it; with attack 30 and blast 10, a loss of 10 fits.
        Assert.Contains(enemies, enemy => (80 - enemy.health) % attack != 0 && (80 - enemy.health) % attack % blast == 0);
        Assert.Contains(enemies, enemy => enemy.health <= 80 - attack);

        foreach (Catapult catapult in game.catapults)
        {
            // With nearAttackDistance raised to 100, every enemy in the 45-unit range counts as
            // too near, so the catapults stop throwing. The first 3 seconds let bombs already in
            // flight land; after that no health may change.
            catapult.nearAttackDistance = 100f;
        }
        Play.Run("wait 3");
        enemies = Play.Enemies();
        int[] health = enemies.Select(enemy => enemy.health).ToArray();
        Play.Run("wait 6");
        Assert.Equal(health, enemies.Select(enemy => enemy.health).ToArray());
    }

    [Fact]
    public void KillingTheLastWaveShowsTheWinScreen()
    {
        Game game = Start();
        Play.WinLevel();
        Assert.True(game.screenWin.activeSelf);
        Assert.False(game.screenEndGame.activeSelf || game.screenGame.activeSelf);
    }

    [Fact]
    public void WinningLevelTenShowsTheEndGameScreen()
    {
        // CurrentLevel 9 is the tenth level, so winning it shows the end-game screen rather than
        // the win screen.
        Game game = Start(("CurrentLevel", 9));
        Play.WinLevel();
        Assert.True(game.screenEndGame.activeSelf);
        Assert.False(game.screenWin.activeSelf);
        Play.Run("click MainMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheTowerFallingShowsTheLoseScreenAndEscapeGoesToTheMenu()
    {
        Game game = Start();
        Play.Run("wait 4");
        // A hit equal to the tower's health makes it fall, which sets the Lose state, shows the
        // lose screen and removes the level object.
        game.tower.Hit(game.tower.health);
        Play.Run("wait 0.1");
        Assert.Equal(Game.GameState.Lose, game.State);
        Assert.True(game.screenLose.activeSelf);
        Assert.Null(GameObject.Find("_Level00(Clone)"));
        Play.Run("key Escape");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseByButtonAndByEscapeStopsTime()
    {
        Game game = Start();
        Play.Run("wait 4");
        Enemy enemy = Play.Enemies()[0];
        // The Pause button sets timeScale to 0, so the enemy keeps its place; the pause screen's
        // own Pause button then resumes at 1.
        Play.Run("click Pause");
        Vector3 place = enemy.transform.position;
        Play.Run("wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.screenPause.activeSelf);
        Assert.Equal(place, enemy.transform.position);
        Play.Run("click Pause");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.screenGame.activeSelf);

        // Escape toggles the pause as well, and once it is resumed the enemy moves again.
        Play.Run("key Escape", "wait 1");
        Assert.Equal(Game.GameState.Pause, game.State);
        place = enemy.transform.position;
        Play.Run("key Escape", "wait 1");
        Assert.Equal(Game.GameState.Game, game.State);
        Assert.NotEqual(place, enemy.transform.position);
    }

    [Fact]
    public void NextLevelNeedsAChosenUpgradeThenSavesItAndTheNextLevel()
    {
        Start();
        Play.WinLevel();
        // Without a chosen upgrade NextLevel neither saves nor advances.
        Play.Run("click NextLevel");
        Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
        Game won = Game.Instance;

        // After Tower is chosen, NextLevel saves Tower = 1, starts a new Game at level 1 with the
        // tower's health from TowerHPs[1], and clears the selection.
        Play.Run("click Tower", "click NextLevel", "wait 0.1");
        Assert.NotSame(won, Game.Instance);
        Assert.Equal(1, PlayerPrefs.GetInt("Tower"));
        Assert.Equal(1, Game.Instance.level);
        Assert.Equal(GameStats.TowerHPs[1], Game.Instance.tower.maxHealth);
        Assert.True(UpgradeButton.selected == null);
    }

    [Fact]
    public void AMaxedUpgradeCannotBeChosen()
    {
        // Hero at 6 is treated as maxed, so clicking it selects nothing and NextLevel still does
        // nothing.
        Start(("Hero", 6));
        Play.WinLevel();
        Play.Run("click Hero", "click NextLevel");
        Assert.True(UpgradeButton.selected == null);
        Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuOpensTheMenu()
    {
        Game game = Start(("CurrentLevel", 3));
        // Restart from the pause screen builds a new Game on the same level, back in the Game
        // state and with no enemies yet.
        Play.Run("wait 5", "click Pause", "click Restart", "wait 0.1");
        Assert.NotSame(game, Game.Instance);
        Assert.Equal(3, Game.Instance.level);
        Assert.Equal(Game.GameState.Game, Game.Instance.State);
        Assert.Empty(Play.Enemies());
        Play.Run("click Pause", "click MainMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void UpgradeLevelsSetTheStatsOfHeroTowerWallsArchersAndCatapults()
    {
        // The saved levels pick these entries: Hero 3 gives HeroAttacks[2], Tower 2 gives
        // TowerHPs[2] and WallHPs[2], Archers 4 gives entry [3], and Catapults 5 gives entry [4],
        // with explosion power rounded from 0.33 times the attack.
        Game game = Start(("Hero", 3), ("Tower", 2), ("Archers", 4), ("Catapults", 5));
        Play.Run("wait 0.1");
        Assert.Equal(GameStats.HeroAttacks[2], game.player.attackPower);
        Assert.Equal(GameStats.TowerHPs[2], game.tower.health);
        Assert.All(game.walls, wall => Assert.Equal(GameStats.WallHPs[2], wall.health));
        Assert.All(game.archers, archer => Assert.Equal(GameStats.ArcherDelays[3], archer.attackDelay));
        Assert.All(game.archers, archer => Assert.Equal(GameStats.ArcherAttacks[3], archer.attackPower));
        Assert.All(game.catapults, catapult => Assert.Equal(GameStats.CatapultDelays[4], catapult.attackDelay));
        Assert.All(game.catapults, catapult => Assert.Equal(Mathf.RoundToInt(0.33f * GameStats.CatapultAttacks[4]), catapult.explosionPower));
        Assert.Equal("3 lvl", game.heroUpgradeButton.text.text);

        // With no upgrades saved, the archers and catapults are inactive.
        game = Start();
        Play.Run("wait 0.1");
        Assert.All(game.archers, archer => Assert.False(archer.gameObject.activeSelf));
        Assert.All(game.catapults, catapult => Assert.False(catapult.gameObject.activeSelf));
    }

    [Fact]
    public void SoundsPlayOnTheirEventsAndTheMusicFadesDownInBattle()
    {
        Game game = Start(("Catapults", 1));
        AudioSource music = Play.Find<MusicPlayer>("MusicPlayer(Clone)").audioSource;
        Play.Run("wait 3.1");
        Assert.False(Playing("bowSource") || Playing("catapultSource") || Playing("deathSource"));
        // During battle the music volume is 0.3, and none of the fight sounds has played yet.
        Assert.Equal(0.3f, music.volume);

        // The bow sound has not started 0.3 seconds after the swipe, but it has by 0.5 seconds.
        Play.Run("swipe right", "wait 0.3");
        Assert.False(Playing("bowSource"));
        Play.Run("wait 0.2");
        Assert.True(Playing("bowSource"));
        Play.Run("wait 4");
        Assert.True(Playing("catapultSource"));
        // A killing hit plays the death sound.
        Nearest(game.spawnPointLeft.position).Hit(1000);
        Assert.True(Playing("deathSource"));

        Assert.False(Playing("wallHitSource") || Playing("wallCrashSource"));
        // A wall hit plays the hit sound, and a hit that breaks the wall plays the crash sound.
        game.walls[0].Hit(1);
        Assert.True(Playing("wallHitSource"));
        Assert.False(Playing("wallCrashSource"));
        game.walls[0].Hit(1000);
        Assert.True(Playing("wallCrashSource"));
    }
}
