/*
 * Exercises the main menu scene: start-up output, settings switches saved under SoundManager's
 * keys, scene changes, help popup timing, the more-games page and key handling. Start opens a
 * scene and runs commands. Run continues in the same session and returns only the lines logged by
 * that call. Lines keeps all output and ServerLines keeps the server requests.
 */
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void MenuOpensWithFacebookMusicAndBanner()
    {
        var lines = Start("MenuScene", "wait 0.1");
        Assert.Contains("[facebook] init", lines);
        Assert.Contains("[music] menu_music play", lines);
        Assert.Contains("[ad] banner show ", lines);
        Assert.Equal(1, PlayerPrefs.GetInt(SoundManager.MUSIC_KEY));
        Assert.Equal(1, PlayerPrefs.GetInt(SoundManager.SOUND_KEY));
        // The test goes to more games and back, so the single init line across both visits shows
        // that init runs only once.
        Run("tap ButtonMoreGames", "click RoosterAdManager OnClickBack");
        Assert.Single(Lines, l => l == "[facebook] init");
    }

    [Fact]
    public void PlayLoadsLevelSelect()
    {
        Assert.Contains("[scene] LevelScene", Start("MenuScene", "tap ButtonPlay"));
    }

    [Fact]
    public void SettingsShowsThenHidesThePanel()
    {
        Start("MenuScene", "tap ButtonSettings");
        Assert.NotNull(GameObject.Find("SettingsPanel"));
        Run("tap ButtonSettings");
        Assert.Null(GameObject.Find("SettingsPanel"));
    }

    [Fact]
    public void MusicSwitchesOffAndOnWithItsIcon()
    {
        var lines = Start("MenuScene", "tap ButtonSettings", "tap ButtonMusic");
        Assert.Contains("[music] menu_music stop", lines);
        Assert.Equal(0, PlayerPrefs.GetInt(SoundManager.MUSIC_KEY));
        // The music icon uses frame 0 when off and 1 when on. The sound icon shows frame 2 when
        // off.
        Assert.Equal("btn_setting/0", Find<tk2dSprite>("ButtonMusic").spriteName);
        Assert.Contains("[music] menu_music play", Run("tap ButtonMusic"));
        Assert.Equal("btn_setting/1", Find<tk2dSprite>("ButtonMusic").spriteName);
        // Music is turned back off, and the test goes into level 1 and pauses. Switching music on
        // there plays the game track, not the menu track.
        Run("tap ButtonMusic", "tap ButtonPlay", "wait 0.6", "click Grid/1", "tap ButtonSkipTutorial", "tap ButtonPause");
        Assert.Contains("[music] game_music play", Run("tap ButtonMusic"));
    }

    [Fact]
    public void SoundEffectsFollowTheSoundSwitchNotTheMusic()
    {
        Start("MenuScene", "tap ButtonSettings", "tap ButtonSound");
        Assert.Equal("btn_setting/2", Find<tk2dSprite>("ButtonSound").spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt(SoundManager.SOUND_KEY));
        Level(1, "tap ButtonPause", "tap ButtonSound", "click GameManager HidePauseSetting");
        Assert.DoesNotContain("[sound] coin", Run("hold Right 0.5"));
        // Music is also toggled here, so the coin sound coming back follows the sound switch, not
        // the music state.
        Run("tap ButtonPause", "tap ButtonSound", "tap ButtonMusic", "click GameManager HidePauseSetting");
        Assert.Contains("[sound] coin", Run("hold Right 0.3"));
    }

    [Fact]
    public void HelpShowsAndHides02SecondsLater()
    {
        Start("MenuScene", "tap ButtonRank");
        Assert.NotNull(GameObject.Find("PopupHelp"));
        // The popup is still there right after the exit tap and is gone only after the 0.2-second
        // wait.
        Run("tap ButtonExitHelp");
        Assert.NotNull(GameObject.Find("PopupHelp"));
        Run("wait 0.2");
        Assert.Null(GameObject.Find("PopupHelp"));
    }

    [Fact]
    public void MoreGamesShowsTheServersAdsAndLogsAClick()
    {
        var lines = Start("MenuScene", "tap ButtonMoreGames", "wait 0.1");
        Assert.Contains("[scene] MoreGameLandscape", lines);
        // The URLs are sorted before comparing, so the check does not depend on which item shows
        // which ad.
        var urls = Enumerable.Range(1, 3).Select(i => GameObject.Find("ItemAd" + i).GetComponent<ItemAd>().txtUrl.text).ToList();
        Assert.Equal(new[] { "https://example.com/ad/castle-run", "https://example.com/ad/ice-cave", "https://example.com/ad/sky-jump" }, urls.OrderBy(u => u));
        // Clicking the first item opens its URL and also sends a click record to the server.
        Assert.Contains("[url] " + urls[0], Run("click ItemAd1"));
        Assert.Contains(ServerLines, l => l.Contains("objectType=clickAdInMoreGame"));
        Assert.Contains("[scene] MenuScene", Run("click RoosterAdManager OnClickBack"));
    }

    [Fact]
    public void EscapeQuitsFromTheMenu()
    {
        Assert.Contains("[quit]", Start("MenuScene", "key Escape"));
    }

    [Fact]
    public void FacebookButtonPressDoesNothing()
    {
        Start("MenuScene", "wait 0.1");
        // Run returns only this call's lines, so the tap produced no output at all.
        Assert.Empty(Run("tap ButtonFacebook"));
    }
}

