/*
 * These tests play the levels through the Game helpers. Level starts LevelScene, clicks the
 * level's grid button and skips the tutorial on level 1. The player is then moved by key, hold and
 * tap commands, or by Teleport. The tests check HUD texts, animator states, printed sound, scene
 * and ad lines, and object positions. Many checks rely on fixed x positions in level 1: a
 * checkpoint at 16, traps at 20 and 24, keys near 9 and 66, the key gate at 64 and the finish at
 * 70. Waits are in seconds, at 0.02 s per frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Game
{
    /// <summary>
    /// MapManager.GetInstance is read on each use, so after Level restarts the scene this refers to
    /// the new map.
    /// </summary>
    static MapManager Map { get { return MapManager.GetInstance; } }

    [Fact]
    public void LevelLoadsWithTutorialMusicAndHud()
    {
        // The level is started by hand rather than with Level, so the tutorial is still present
        // and only music is switched on.
        Host.Start("LevelScene", Path);
        GameUtils.SetCurrentLevel(1);
        PlayerPrefs.SetInt(SoundManager.MUSIC_KEY, 1);
        var lines = Run("wait 0.6", "click Grid/1");
        Assert.Contains("[music] game_music play", lines);
        Assert.NotNull(GameObject.Find("level01"));
        Assert.NotNull(GameObject.Find("TileMap1"));
        Assert.NotNull(GameObject.Find("Tutorial"));
        // Level 1 opens with 0 of 2 coins, 0 of 1 star, 0 of 2 keys, 5 lives and no timer.
        Assert.Equal(new[] { "0/2", "0/1", "0/2", "5" }, new[] { "TxtNumberCoin", "TxtNumberStar", "TxtNumberKey", "TxtLife" }.Select(Text));
        Assert.Null(GameObject.Find("TxtTimer"));
        Run("tap ButtonSkipTutorial", "wait 0.02");
        Assert.Null(GameObject.Find("Tutorial"));
        // Level 4 has a timer instead of lives, and no tutorial.
        Level(4);
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.NotNull(GameObject.Find("TxtTimer"));
        Assert.Null(GameObject.Find("TxtLife"));
    }

    [Fact]
    public void ArrowsAndButtonsRunAndJumpFacingTheWay()
    {
        // Moving right takes x past 1 with the Run state. Holding left turns localScale.x
        // negative, and half a second of no input gives Idle.
        Level(1, "key Right 0.3");
        Assert.True(Player.position.x > 1);
        Assert.Equal("Run", Player.GetComponent<Animator>().state);
        Run("hold Left 0.3");
        Assert.True(Player.localScale.x < 0);
        Run("wait 0.5");
        Assert.Equal("Idle", Player.GetComponent<Animator>().state);
        Run("tap Jump", "wait 0.1");
        Assert.True(Player.position.y > 1);
        Assert.Equal("Jump", Player.GetComponent<Animator>().state);
        // After landing, the Up key jumps just as the Jump button does. Holding right then turns
        // the player back to a positive scale.
        Run("wait 1", "key Up", "wait 0.1");
        Assert.True(Player.position.y > 1);
        Run("wait 1", "hold Right 0.2");
        Assert.True(Player.localScale.x > 0);
    }

    [Fact]
    public void PickUpsCountOnTheHudWithTheirSounds()
    {
        Level(1);
        var lines = Run("hold Right 1.5");
        // In 1.5 s of walking right the player takes both coins, the star, a key and a bullet, in
        // that sound order. At x 13 an extra life raises 5 to 6.
        Assert.Equal(new[] { "2/2", "1/1", "1/2", "1" }, new[] { "TxtNumberCoin", "TxtNumberStar", "TxtNumberKey", "TxtNumberBullet" }.Select(Text));
        Assert.Equal(new[] { "[sound] coin", "[sound] coin", "[sound] star", "[sound] bullet_reward" }, lines.Where(l => l.StartsWith("[sound]")));
        Teleport(13);
        Assert.Equal("6", Text("TxtLife"));
    }

    [Fact]
    public void FireNeedsAmmoAndABulletDestroysTheMonster()
    {
        Level(1);
        Teleport(12);
        // Without ammo, Fire plays no sound and spawns no bullet. UpdateBullet adds the one bullet
        // the shot then spends, leaving 0.
        Assert.DoesNotContain("[sound] fire", Run("tap Fire"));
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Map.UpdateBullet();
        Assert.Contains("[sound] fire", Run("tap Fire"));
        Assert.Equal("0", Text("TxtNumberBullet"));
        // 1.7 s is the time allowed for the bullet from x 12 to reach and blow up the monster.
        Run("wait 1.7");
        Assert.Null(GameObject.Find("Monster"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void CheckPointMovesTheRespawnPoint()
    {
        Level(1);
        Teleport(16);
        Assert.Contains("[sound] checkpoint", Lines);
        // Touching the checkpoint moves the respawn point to its x, 16, and shows "Check Point".
        Assert.Equal(16, Map.posCheckPoint.x);
        Assert.Equal("Check Point", Text("TxtHUD"));
        Assert.NotNull(GameObject.Find("Particle(Clone)"));
    }

    [Fact]
    public void TrapTakesALifeRespawnsAtCheckpointAndEndsTheGameAtNone()
    {
        Level(1);
        Teleport(16);
        // The trap at 24 removes the player and drops lives from 5 to 4. Two seconds later the
        // player is back at the checkpoint's x, 16.
        Teleport(24);
        Assert.Null(Player);
        Assert.Equal("4", Text("TxtLife"));
        Run("wait 2");
        Assert.Equal(16, Player.position.x);
        // Going from 4 lives to 1, then dying at 20, sets endGame at once. The game-over popup and
        // the lose sound follow only a second later.
        Map.UpdateLife(-3);
        Teleport(20);
        Assert.True(GameManager.GetInstance.endGame);
        Assert.Null(GameObject.Find("PopupGameover"));
        var lines = Run("wait 1");
        Assert.NotNull(GameObject.Find("PopupGameover"));
        Assert.Contains("[sound] lose", lines);
        Run("wait 2");
        Assert.Null(Player);
    }

    [Fact]
    public void CountdownEndsTheGameAtZero()
    {
        Level(4);
        // With 2 s on the clock, 1.1 s shows "00:01" and the game goes on. At 2.1 s it reads
        // "00:00" and ends, and the popup appears a second later.
        Map.countdownTimer = 2;
        Run("wait 1.1");
        Assert.Equal("00:01", Text("TxtTimer"));
        Assert.False(GameManager.GetInstance.endGame);
        Run("wait 1");
        Assert.Equal("00:00", Text("TxtTimer"));
        Assert.True(GameManager.GetInstance.endGame);
        Run("wait 1");
        Assert.NotNull(GameObject.Find("PopupGameover"));
    }

    [Fact]
    public void KeyGateOpensOnlyWithEveryKey()
    {
        Level(1);
        // With only the key from x 9, the gate at 64 shows the HUD message and stays shut. After
        // the key at 66 it opens. GateFinish's collider is still off 0.6 s later and on by 0.7 s.
        Teleport(9);
        Teleport(64);
        Assert.Equal("Not enought Conditional", Text("TxtHUD"));
        Assert.False(Find<CanGat>("CanGat").isOpen);
        Teleport(66);
        Teleport(64);
        Assert.True(Find<CanGat>("CanGat").isOpen);
        Run("wait 0.6");
        Assert.False(Find<BoxCollider2D>("GateFinish").enabled);
        Run("wait 0.1");
        Assert.True(Find<BoxCollider2D>("GateFinish").enabled);
    }

    [Fact]
    public void FinishSavesProgressAndTheFinishPopupCountsUp()
    {
        // OpenGateFinish lets the player finish without keys. Holding 1 s, waiting 1 s and the
        // 0.04 s teleport make about 2.04 s of play, saved as 2. The level is saved only after the
        // 4 s wait, not at the moment of finishing.
        Level(1, "hold Right 1");
        MapManager.GetInstance.OpenGateFinish();
        Run("wait 1");
        Teleport(70);
        Assert.True(GameManager.GetInstance.endGame);
        Assert.Equal(1, GameUtils.GetLevel());
        Run("wait 4");
        Assert.Equal(2, GameUtils.GetLevel());
        Assert.Equal(2, GameUtils.GetTimer(1));
        Assert.Equal(2, PlayerPrefs.GetInt(GameUtils.STORM_KEY_COIN));
        Assert.Contains("[sound] win", Lines);
        Assert.Equal(2, Map.numberCoin);
        // A menu click during the popup's count-up prints nothing. After 5 s the popup shows the
        // final totals and three fireworks.
        Assert.Empty(Run("click PopupFinish OnClickMenu"));
        Run("wait 5");
        Assert.Equal(new[] { "2/2", "1/1", "00:02s" }, new[] { "TxtCoin", "TxtStar", "TxtTime" }.Select(Text));
        Assert.Equal(3, GameObject.FindObjectsOfType<tk2dSprite>().Count(s => s.name == "Firework"));
        Assert.Contains("[scene] MainGame", Run("click PopupFinish OnClickNextLevel"));
        Assert.Equal(2, GameUtils.GetCurrentLevel());
        Level(1);
        // Only a lower time replaces the saved one, so 5 leaves the best time at 2.
        GameUtils.SaveTimer(5, 1);
        Assert.Equal(2, GameUtils.GetTimer(1));
    }

    [Fact]
    public void FinishPopupReplayAndMenu()
    {
        Level(1);
        MapManager.GetInstance.OpenGateFinish();
        Teleport(70);
        // The 10 s wait lets the count-up finish. Replay keeps the current level at 1.
        Run("wait 10");
        Assert.Contains("[scene] MainGame", Run("click PopupFinish OnClickReplay"));
        Assert.Equal(1, GameUtils.GetCurrentLevel());
        MapManager.GetInstance.OpenGateFinish();
        Teleport(70);
        Assert.Contains("[scene] MenuScene", Run("wait 10", "click PopupFinish OnClickMenu"));
    }

    [Fact]
    public void GadgetsLaunchGrowTransportAndMelt()
    {
        Level(1);
        // Landing near x 28 should throw the player above y 4 and set jumpHeight to 3.
        Teleport(28);
        Run("wait 0.5");
        Assert.True(Player.position.y > 4);
        Assert.Equal(3, Player.GetComponent<CharacterMove>().jumpHeight);
        var table = GameObject.Find("GravityTableMain").transform;
        // The gravity table starts at scale 0 and grows to 1 after the player reaches 32. The
        // chains do the same after 36. The precision 3 compares to three decimal places.
        Assert.Equal(0, table.localScale.x);
        Teleport(32);
        Run("wait 0.5");
        Assert.Equal(1, table.localScale.x, 3);
        Assert.All(GameObject.FindObjectsOfType<ChainAI>(), c => Assert.Equal(0, c.transform.localScale.x));
        Teleport(36);
        Run("wait 0.5");
        Assert.All(GameObject.FindObjectsOfType<ChainAI>(), c => Assert.Equal(1, c.transform.localScale.x, 3));
        Teleport(38.5f);
        // At the ice trap, 0.4 s of holding right leaves the player short of 39.6, but 0.8 s more
        // gets past 40. The trap's collider is then off, and its renderer is back on after 3 s.
        Run("hold Right 0.4");
        Assert.True(Player.position.x < 39.6f);
        Run("hold Right 0.8");
        Assert.True(Player.position.x > 40);
        Assert.False(Find<BoxCollider2D>("IceTrap").enabled);
        Run("wait 3");
        Assert.True(Find<Renderer>("IceTrap").enabled);
        // At x 44 the player stays near 44 for 0.9 s, then is carried to exactly 60 by 1 s.
        Teleport(44);
        Run("wait 0.9");
        Assert.Equal(44, Player.position.x, 1);
        Run("wait 0.1");
        Assert.Equal(60, Player.position.x);
    }

    [Fact]
    public void MovingThingsFollowTheirPaths()
    {
        Level(1);
        var trapAIs = GameObject.FindObjectsOfType<TrapAI>();
        // The test picks the ray-cast trap, the trap whose prefix is "saw" and the bobbing
        // BulletReward to follow their motion.
        var ray = trapAIs.First(t => t.trapMoveType == TrapAI.TrapMoveType.MoveByPathRayCast).transform;
        var walker = trapAIs.First(t => t.prefix == "saw");
        var bobber = GameObject.Find("BulletReward").transform;
        Run("wait 1");
        // After 1 s, the path mover is at 50 to one decimal place. The saw's clip turns from
        // sawRight to sawLeft by 2.1 s.
        Assert.Equal(50, trapAIs.First(t => t.trapMoveType == TrapAI.TrapMoveType.MoveByPath).transform.position.x, 1);
        Assert.Equal("sawRight", walker.GetComponent<tk2dSpriteAnimator>().clip);
        Assert.NotEqual(0.5f, bobber.localPosition.y);
        Assert.NotEqual(0, GameObject.Find("Rotate").transform.localRotation.eulerAngles.z);
        Assert.NotEqual(48, GameObject.Find("Brick").transform.position.x);
        Run("wait 1.1");
        Assert.Equal("sawLeft", walker.GetComponent<tk2dSpriteAnimator>().clip);
        // The ray-cast trap stays at y 8 until the player stands near 42.5, then reaches 5 within
        // a second.
        Assert.Equal(8, ray.position.y);
        Teleport(42.5f);
        Run("wait 1");
        Assert.Equal(5, ray.position.y, 3);
        while (GameObject.Find("Bomb(Clone)") == null) Run("wait 0.02");
        var bomb = GameObject.Find("Bomb(Clone)");
        Run("wait 3.9");
        Assert.True(bomb.activeSelf && bomb.transform.position.y < 0);
        Run("wait 0.1");
        Assert.False(bomb.activeSelf);
    }

    [Fact]
    public void PauseShowsSettingsWithAnInterstitialEverySecondPause()
    {
        Level(1);
        // The first pause shows no interstitial, and the second does. Hiding settings after that
        // second pause loads a new interstitial.
        Assert.DoesNotContain("[ad] interstitial show ", Run("tap ButtonPause"));
        Assert.NotNull(GameObject.Find("Setting"));
        Run("click GameManager HidePauseSetting");
        Assert.Null(GameObject.Find("Setting"));
        Assert.Contains("[ad] interstitial show ", Run("tap ButtonPause"));
        Assert.Contains("[ad] interstitial load ", Run("click GameManager HidePauseSetting"));
        // Replay from pause reloads MainGame, and Back To Menu goes to MenuScene.
        Assert.Contains("[scene] MainGame", Run("tap ButtonPause", "tap ButtonReplay"));
        Assert.Contains("[scene] MenuScene", Run("tap ButtonPause", "tap ButtonBackToMenu"));
        Level(1);
        // Once endGame is set, pausing opens no settings, but OnClicReplay still reloads.
        GameManager.GetInstance.endGame = true;
        Run("tap ButtonPause");
        Assert.Null(GameObject.Find("Setting"));
        Assert.Contains("[scene] MainGame", Run("click GameManager OnClicReplay"));
    }

    [Fact]
    public void MenuOpensGooglePlusOnLevels246()
    {
        Level(1);
        // The menu from level 1 opens no URL. From level 2, a Google+ URL is printed before the
        // scene change line.
        Assert.DoesNotContain(Run("click GameManager OnClickMenu"), l => l.StartsWith("[url]"));
        Level(2);
        var lines = Run("click GameManager OnClickMenu");
        int url = lines.FindIndex(l => l.StartsWith("[url] https://plus.google.com/com.example.platformgame"));
        Assert.InRange(url, 0, lines.IndexOf("[scene] MenuScene"));
    }

    [Fact]
    public void InviteGivesThreeLivesOnceThenGameOver()
    {
        Level(1);
        // The trap at 24 drops lives to 4. Showing the buy popup then plays an interstitial.
        Teleport(24);
        var lines = Run("click PopupBuyHeart Show", "wait 0.5");
        Assert.Contains("[ad] interstitial show ", lines);
        // Buy logs in to Facebook with public_profile and sends an app request. Lives rise from 4
        // to 4 + 3 = 7, and the player is back.
        lines = Run("tap ButtonBuy");
        Assert.Contains("[facebook] login public_profile", lines);
        Assert.Contains(lines, l => l.StartsWith("[facebook] app request"));
        Assert.Equal("7", Text("TxtLife"));
        Assert.NotNull(Player);
        Assert.True(GameUtils.GetFBLogin());
        Run("wait 0.5");
        Assert.False(GameManager.GetInstance.endGame);
        // A second offer skips the login and ends the game after 0.5 s, so the invite works only
        // once.
        Assert.DoesNotContain("[facebook] login public_profile", Run("click PopupBuyHeart Show", "wait 0.5"));
        Assert.True(GameManager.GetInstance.endGame);
    }

    [Fact]
    public void ExitGivesGameOver()
    {
        // Exit on the buy popup ends the game 0.5 s later, and the lives stay at 5.
        Level(1, "click PopupBuyHeart Show", "wait 0.5", "tap ButtonExit");
        Assert.False(GameManager.GetInstance.endGame);
        Run("wait 0.5");
        Assert.True(GameManager.GetInstance.endGame);
        Assert.Equal("5", Text("TxtLife"));
    }

    [Fact]
    public void HudTextPopsAboveAPointAndShrinksAway()
    {
        Level(1);
        // SetText at y 2 places the text one unit higher, at 3. It grows to scale 3 by 0.5 s and
        // shrinks to 0 by 1.8 s.
        HUDText.GetInstance.SetText(new Vector3(3, 2), "Hello");
        var text = GameObject.Find("TxtHUD").transform;
        Assert.Equal(3, text.position.y);
        Run("wait 0.5");
        Assert.Equal(3, text.localScale.x, 3);
        Run("wait 1.3");
        Assert.Equal(0, text.localScale.x, 3);
    }
}
