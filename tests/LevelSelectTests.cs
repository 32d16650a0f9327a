/*
 * Plays the level-select menu and its results screen through scripted clicks and waits, reading
 * sprite names, texts, PlayerPrefs and Time.timeScale to check what each step left behind. Each
 * test starts from cleared PlayerPrefs seeded with chosen level scores, so saved stars decide
 * which levels open. The scripted lines run in order, and a short wait after a click that changes
 * screens gives the next scene time to load before anything is read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level-select menu ("menu") and its results screen ("game"), as the example builds them.
public class LevelSelectTests
{
    static string Sprite(string path)
    {
        // Gives the name of the sprite on the named object's Image, so one call checks which look
        // a button has.
        return Play.Find<Image>(path).sprite.name;
    }

    static Image Stars(int level)
    {
        // The stars Image is a child named "stars" under the object "Level" plus the number, for
        // example "Level4" for 4.
        return GameObject.Find("Level" + level).transform.FindChild("stars").GetComponent<Image>();
    }

    [Fact]
    public void TheLevelScreenOpensWonLevelsWithTheirStarsAndLoadsOnlyOpenOnes()
    {
        // Level 2 is saved with 3 stars and level 3 with 0; level 1 has no key.
        Play.Start("menu", ("lvl2", 3), ("lvl3", 0));
        // The level buttons do not exist until Levels is clicked, so clicking Level1 here does
        // nothing and the menu scene stays loaded.
        Assert.Null(GameObject.Find("Level1"));
        Play.Run("click Level1");
        Assert.Equal("menu", Application.loadedLevelName);

        Play.Run("click Levels");
        Assert.Null(GameObject.Find("ScreenMenu"));
        // Level 1 is open with zero stars even though it has no saved key.
        Assert.Equal("open", Sprite("Level1"));
        Assert.Equal("stars0", Stars(1).sprite.name);
        Assert.Equal("stars3", Stars(2).sprite.name);
        Assert.Equal("open", Sprite("Level3"));
        // Level 4 has no saved key and level 3 before it has 0 stars, so it is locked and its
        // stars are hidden.
        Assert.Equal("locked", Sprite("Level4"));
        Assert.False(Stars(4).gameObject.activeSelf);
        // The total counts saved stars: 3 from level 2 plus 0 from level 3 gives 3.
        Assert.Equal("3/30", Play.Find<Text>("PlayerStars").text);

        // A locked level does not load; an open one loads "game" and stores its number as
        // currentLevel.
        Play.Run("click Level4");
        Assert.Equal("menu", Application.loadedLevelName);
        Play.Run("click Level3");
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void WinningShowsStarsAndScoreKeepsTheBestAndOpensTheNextLevel()
    {
        Play.Start("menu", ("lvl1", 3));
        // Score clicks add up, 120 + 30 = 150, and Win 2 awards two stars.
        Play.Run("click Levels", "click Level1", "wait 0.1", "click Score 120", "click Score 30", "click Win 2");
        // The results screen stops time, and it runs again once the menu is back.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("150", Play.Find<Text>("scoreText").text);
        Assert.Equal("star1", Sprite("Star1"));
        Assert.Equal("star2", Sprite("Star2"));
        // With two stars won, the third star has no sprite.
        Assert.Null(Play.Find<Image>("Star3").sprite);
        // The saved 3 stars beat the new 2, so the best score is kept.
        Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
        // The default of -1 tells a missing key from a saved 0: winning writes 0 for level 2,
        // which opens it.
        Assert.Equal(0, PlayerPrefs.GetInt("lvl2", -1));

        Play.Run("click Levels", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ScreenMenu"));
        Assert.Equal("stars3", Stars(1).sprite.name);
        Assert.Equal("open", Sprite("Level2"));
        Assert.Equal("locked", Sprite("Level3"));
        Assert.Equal("3/30", Play.Find<Text>("PlayerStars").text);
        Assert.Equal(0, PlayerPrefs.GetInt("levelScreen"));

        // Level 2 is won with one star, and Menu leads back to the main menu screen.
        Play.Run("click Level2", "click Win 1", "click Menu", "wait 0.1");
        Assert.NotNull(GameObject.Find("ScreenMenu"));
        Assert.Equal(1, PlayerPrefs.GetInt("lvl2"));

        // Winning level 1 again leaves level 2's saved 1 in place instead of resetting it to 0.
        Play.Run("click Levels", "click Level1", "click Win 1");
        Assert.Equal(GameManager.GameState.Win, GameManager.Instance.GetGameState());
        Assert.Equal(1, PlayerPrefs.GetInt("lvl2"));
    }

    [Fact]
    public void PausePlayAndLoseShowTheirScreensAndStopOrRestartTime()
    {
        // Starting "game" with no saved prefs gives current level 1.
        Play.Start("game");
        Assert.Equal(1, Play.Find<GameManager>("GameManager").playerInfo.currentLevel);
        // Pause stops time and swaps the game screen for the pause screen; Play reverses both.
        Play.Run("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("ScreenPause"));
        Assert.Null(GameObject.Find("ScreenGame"));
        Assert.Equal(GameManager.GameState.Pause, GameManager.Instance.GetGameState());

        Play.Run("click Play");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ScreenPause"));
        Assert.NotNull(GameObject.Find("ScreenGame"));

        Play.Run("click Lose");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("ScreenLose"));
        Assert.Equal(GameManager.GameState.Lose, GameManager.Instance.GetGameState());
        // Holds the losing manager so it can be compared once Restart has reloaded the scene.
        GameManager lost = Play.Find<GameManager>("GameManager");
        Play.Run("click Restart", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("game", Application.loadedLevelName);
        // Restart loads the game scene again, so a new GameManager is found.
        Assert.NotSame(lost, Play.Find<GameManager>("GameManager"));
        Assert.Null(GameObject.Find("ScreenLose"));
    }
}
