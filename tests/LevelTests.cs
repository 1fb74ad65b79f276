/*
 * Drives the level-select and loading scenes through the test host and checks their tiles, saved
 * progress and timed scene changes. Host.Start opens a scene, and Run then feeds it commands and
 * returns the lines logged during that call. Lines keeps every line since the start. Tile(n) reads
 * the ItemLevel behind a grid tile.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
    /// <summary>
    /// The number is 1-based: Tile(1) is Grid's child at index 0, and Tile(17) is the last child.
    /// </summary>
    static ItemLevel Tile(int n) { return GameObject.Find("Grid").transform.GetChild(n - 1).GetComponent<ItemLevel>(); }

    [Fact]
    public void SixteenTilesAndComingSoonOpenHalfASecondLater()
    {
        Host.Start("LevelScene", Path);
        // This is saved before the first wait so the tiles read it; tile 2 then shows 75 seconds
        // as 01:15s.
        GameUtils.SaveTimer(75, 2);
        Run("wait 0.1");
        Assert.Contains("[ad] banner show ", Lines);
        // The grid holds sixteen level tiles plus a seventeenth placeholder tile.
        Assert.Equal(17, GameObject.Find("Grid").transform.childCount);
        Assert.Equal("Level 1", Tile(1).txtLevel.text);
        Assert.Equal("00:00s", Tile(1).txtTimer.text);
        Assert.Equal("01:15s", Tile(2).txtTimer.text);
        Assert.Equal("Comming soon...", Tile(17).txtTimer.text);
        Assert.Equal(1, GameUtils.GetLevel());
        Assert.Equal("door (1)", Tile(1).sprite.spriteName);
        // Only the open first tile moves on to door frame 5 and turns on its particle; tile 2
        // keeps frame 1.
        Run("wait 0.5");
        Assert.Equal("door (5)", Tile(1).sprite.spriteName);
        Assert.True(Tile(1).particle.activeSelf);
        Assert.Equal("door (1)", Tile(2).sprite.spriteName);
        Assert.False(Tile(2).particle.activeSelf);
    }

    [Fact]
    public void OnlyAnOpenTileStartsItsLevel()
    {
        Host.Start("LevelScene", Path);
        // Tile 2 ignores the first click and starts the level after the one-second wait, and tile
        // 17 never starts one.
        GameUtils.PassLevel(17);
        Assert.DoesNotContain("[scene] MainGame", Run("click Grid/2"));
        Assert.DoesNotContain("[scene] MainGame", Run("wait 1", "click Grid/17"));
        Assert.Contains("[scene] MainGame", Run("click Grid/2"));
        Assert.Equal(2, GameUtils.GetCurrentLevel());
    }

    [Fact]
    public void BackLoadsTheMenu()
    {
        Assert.Contains("[scene] MenuScene", Start("LevelScene", "click LevelManager OnClickBack"));
    }

    [Fact]
    public void LoadingStartsTheGame35SecondsLater()
    {
        Host.Start("Loading", Path);
        GameUtils.SetCurrentLevel(1);
        // The two waits fall either side of the 3.5-second mark.
        Assert.DoesNotContain("[scene] MainGame", Run("wait 3.4"));
        Assert.Contains("[scene] MainGame", Run("wait 0.2"));
    }
}
