/*
 * Plays the Menu scene through clicks, waits and key presses, checking which buttons it offers,
 * how music and ads appear over time, and how New Game and Continue carry saved progress into the
 * Game scene. Printed text is read from the writer that Play installs to see ads and their
 * results.
 */
using UnityEngine;
using Xunit;

// The Menu scene and the way into the game, as the example builds them.
public class MenuTests
{
    [Fact]
    public void MenuShowsContinueOnceBegunFadesMusicUpShowsAnAdAndQuits()
    {
        // With cleared prefs there is nothing to continue, so only NewGame shows.
        Play.Start("Menu");
        Assert.Null(GameObject.Find("Continue"));
        Assert.NotNull(GameObject.Find("NewGame"));

        Play.Run("click NewGame", "wait 3", "click Pause", "click MainMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
        // NewGame sets "Beginned" to 1, so back on the menu Continue appears.
        Assert.NotNull(GameObject.Find("Continue"));
        // Clears what was printed so far, so the ad checks below see only later output.
        Play.output.GetStringBuilder().Clear();
        AudioSource music = Play.Find<MusicPlayer>("MusicPlayer(Clone)").audioSource;
        // On return the music starts below half volume, passes 0.5 but is under 1 half a time unit
        // later, and reaches full volume 2 units after that.
        Assert.True(music.volume < 0.5f);
        Play.Run("wait 0.5");
        float fading = music.volume;
        Play.Run("wait 2");
        Assert.True(fading > 0.5f && fading < 1f);
        Assert.Equal(1f, music.volume);

        Assert.DoesNotContain("[ad shown]", Play.output.ToString());
        Play.Run("wait 8");
        // The menu shows an ad within the next 8 units of waiting.
        Assert.Contains("[ad shown]", Play.output.ToString());

        Assert.False(Engine.quitRequested);
        // Escape on the menu asks the engine to quit.
        Play.Run("key Escape");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void NewGameClearsSavedProgressAndOpensLevelOne()
    {
        // Saved progress is level 4 with Hero 3 and Archers 2; NewGame ignores it.
        Play.Start("Menu", ("Beginned", 1), ("CurrentLevel", 4), ("Hero", 3), ("Archers", 2));
        Play.Run("click NewGame", "wait 0.1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(0, Game.Instance.level);
        Assert.NotNull(GameObject.Find("_Level00(Clone)"));
        Assert.Equal(GameStats.HeroAttacks[0], Game.Instance.player.attackPower);
        // NewGame deletes the Hero upgrade, so the hero gets the first attack entry.
        Assert.False(PlayerPrefs.HasKey("Hero"));
        Assert.Equal(1, PlayerPrefs.GetInt("Beginned"));
    }

    [Fact]
    public void ContinueOpensTheSavedLevelWithTheSavedUpgrades()
    {
        Play.Start("Menu", ("Beginned", 1), ("CurrentLevel", 2), ("Hero", 3), ("Archers", 2));
        Play.Run("click Continue", "wait 0.1");
        Assert.Equal(2, Game.Instance.level);
        Assert.NotNull(GameObject.Find("_Level02(Clone)"));
        // A saved upgrade is one above its table index: Hero 3 gives HeroAttacks[2], Archers 2
        // gives ArcherAttacks[1].
        Assert.Equal(GameStats.HeroAttacks[2], Game.Instance.player.attackPower);
        Assert.Equal(GameStats.ArcherAttacks[1], Game.Instance.archers[0].attackPower);
    }

    [Fact]
    public void ShowADSShowsAnAdASecondLaterAndLogsItsResult()
    {
        Play.Start("Menu");
        Play.Find<TorroRenADS>("ADS").ShowADS();
        // Nothing is printed at 0.9 units; by 1.1 the ad has been shown and its result logged.
        Play.Run("wait 0.9");
        Assert.DoesNotContain("SHOW ADS!", Play.output.ToString());
        Play.Run("wait 0.2");
        string printed = Play.output.ToString();
        Assert.Contains("Error: SHOW ADS!", printed);
        Assert.Contains("[ad shown]", printed);
        Assert.Contains("Finished", printed);
    }
}
