// The host builds each scene the way the engine would load it: the project's own components, with the
// objects, names and references that their code looks up. Blank placeholders stand where art would be.
using System.Collections.Generic;
using PathologicalGames;
using Rooster;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Host.Start puts this map into Loop.Scenes, and Loop.Load looks scenes up by name, so a name
    /// missing here throws KeyNotFoundException when it is loaded.
    /// </summary>
    public static readonly Dictionary<string, System.Action> All = new Dictionary<string, System.Action>
    {
        { "MenuScene", Menu }, { "LevelScene", LevelSelect }, { "MainGame", MainGame },
        { "MoreGameLandscape", MoreGames }, { "Loading", Loading },
    };

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent: Obj("Shoot",
    /// player, 0.6f, 0) sits 0.6 to the right of the player. With no parent they are world
    /// coordinates.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// The sprite name is the object name in lower case, so "ButtonPlay" shows as [buttonplay] in
    /// the host's screen listing.
    /// </summary>
    static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = Obj(name, parent, x, y);
        g.AddComponent<tk2dSprite>().spriteName = name.ToLower();
        return g;
    }

    /// <summary>
    /// Every button is a sprite with a tk2dButton, which is what the host's tap and hold commands
    /// press.
    /// </summary>
    static tk2dButton Button(string name, GameObject parent, float x, float y)
    {
        return Sprite(name, parent, x, y).AddComponent<tk2dButton>();
    }

    static tk2dTextMesh Text(string name, GameObject parent, string text, float x, float y)
    {
        var t = Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
        t.text = text;
        return t;
    }

    static UILabel Label(string name, GameObject parent, float x, float y)
    {
        return Obj(name, parent, x, y).AddComponent<UILabel>();
    }

    /// <summary>
    /// A bare clip that carries only its name; no audio data is loaded.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static AudioSource Music(GameObject parent, string clip)
    {
        var a = Obj(clip, parent).AddComponent<AudioSource>();
        a.clip = Clip(clip);
        return a;
    }

    /// <summary>
    /// Every scene builds its own SoundTrackUtils. Both music sources are its children, and one
    /// "jump" clip fills both playerJump and jump.
    /// </summary>
    static void SoundTrack()
    {
        var g = Obj("SoundTrackUtils");
        var s = g.AddComponent<SoundTrackUtils>();
        s.menuMusic = Music(g, "menu_music");
        s.mainPlayMusic = Music(g, "game_music");
        s.clickButton = Clip("click"); s.collectCoin = Clip("coin"); s.collectStar = Clip("star");
        s.fire = Clip("fire"); s.playerJump = s.jump = Clip("jump"); s.playerWalk = Clip("walk");
        s.bulletReward = Clip("bullet_reward"); s.checkpoint = Clip("checkpoint"); s.win = Clip("win"); s.soundLose = Clip("lose");
    }

    /// <summary>
    /// Returns the panel it was given, so callers can create it, fill it and keep the reference in
    /// one expression.
    /// </summary>
    static GameObject SoundButtons(GameObject parent)
    {
        Button("ButtonMusic", parent, -1, 0).gameObject.AddComponent<ButtonMusic>();
        Button("ButtonSound", parent, 1, 0).gameObject.AddComponent<ButtonSound>();
        return parent;
    }

    /// <summary>
    /// autoLoadAd is true only in MoreGames. The update popup sits at (1500, 1500), which
    /// Host.Visible treats as off screen.
    /// </summary>
    static void AdLayer(bool autoLoadAd)
    {
        var ads = Obj("RoosterAdManager").AddComponent<RoosterAdManager>();
        ads.gameId = "game-1"; ads.userId = "player-1"; ads.gameVersion = 1;
        ads.urlAdBg = "https://example.com/ad-bg.png"; ads.moregamebackScene = "MenuScene"; ads.autoLoadAd = autoLoadAd;
        var update = Sprite("RoosterPopupUpdate", null, 1500, 1500);
        update.AddComponent<RoosterPopupUpdate>().txtMessage = Label("TxtMessage", update, 0, 0);
    }

    /// <summary>
    /// The settings panel and the help popup are built active and then deactivated inside the same
    /// Build. Their scripts therefore skip Awake when the build ends and wake only when the objects
    /// are later shown.
    /// </summary>
    static void Menu()
    {
        SoundTrack();
        var ui = Obj("UI");
        Button("ButtonPlay", ui, 0, 1).gameObject.AddComponent<ButtonPlay>();
        var settings = SoundButtons(Sprite("SettingsPanel", ui, 3, -1));
        settings.SetActive(false);
        Button("ButtonSettings", ui, 3, -3).gameObject.AddComponent<ButtonSettings>().settings = settings;
        Button("ButtonRank", ui, -3, -3).gameObject.AddComponent<ButtonRank>();
        Button("ButtonFacebook", ui, -3, 3).gameObject.AddComponent<ButtonFacebook>();
        var moreGames = Button("ButtonMoreGames", ui, 0, -3);
        var help = Sprite("PopupHelp", ui);
        Button("ButtonExitHelp", help, 2, 2).gameObject.AddComponent<ButtonExitHelp>();
        help.SetActive(false);
        var menu = Obj("MenuManager").AddComponent<MenuManager>();
        menu.btnFacebook = moreGames;
        menu.popupHelp = help;
        AdLayer(false);
    }

    /// <summary>
    /// Three ad slots with indexes 0 to 2 sit at x −4, 0 and 4. The exit popup is parked at (2000,
    /// 2000), and its ExitAd is inactive, so ItemAd.OnEnable runs there only when it is shown.
    /// </summary>
    static void MoreGames()
    {
        SoundTrack();
        AdLayer(true);
        for (int i = 0; i < 3; i++)
        {
            var item = Sprite("ItemAd" + (i + 1), null, -4 + 4 * i, 1);
            var ad = item.AddComponent<ItemAd>();
            ad.index = i;
            ad.txtUrl = Label("TxtUrl", item, 0, -1);
        }
        var exit = Sprite("RoosterPopupExit", null, 2000, 2000);
        var exitAd = Sprite("ExitAd", exit, 0, 1);
        var itemAd = exitAd.AddComponent<ItemAd>();
        itemAd.txtUrl = Label("TxtUrl", exitAd, 0, -1);
        exitAd.SetActive(false);
        exit.AddComponent<RoosterPopupExit>().itemAd = itemAd;
    }

    /// <summary>
    /// The level button template is a prefab outside the scene, so it never appears on screen
    /// itself. LevelManager receives its ItemLevel, and the Grid at (−4, 4) is its target.
    /// </summary>
    static void LevelSelect()
    {
        SoundTrack();
        var grid = Obj("Grid", null, -4, 4).AddComponent<UIGrid>();
        var template = Loop.Prefab(() =>
        {
            var t = Obj("ItemLevel");
            t.AddComponent<UISprite>().spriteName = "door (1)";
            var item = t.AddComponent<ItemLevel>();
            item.txtLevel = Label("TxtLevel", t, 0, 0.4f);
            item.txtTimer = Label("TxtTimer", t, 0, -0.4f);
            item.particle = Sprite("Particle", t);
            return t;
        });
        var levels = Obj("LevelManager").AddComponent<LevelManager>();
        levels.level = template.GetComponent<ItemLevel>();
        levels.gridLevel = grid;
    }

    static void Loading()
    {
        SoundTrack();
        Obj("LoadingManager").AddComponent<LoadingManager>();
    }

    /// <summary>
    /// The HUD sits at y 5, just inside the 7.5 limit of Host.Visible. Its counters start as "0/0"
    /// and the life counter starts hidden.
    /// </summary>
    static void MainGame()
    {
        SoundTrack();
        Obj("Particles").AddComponent<SpawnPool>();
        var hud = Obj("HUD", null, 0, 5);
        Text("TxtNumberCoin", hud, "0/0", -6, 0);
        Text("TxtNumberStar", hud, "0/0", -4, 0);
        Text("TxtNumberKey", hud, "0/0", -2, 0);
        Text("TxtNumberBullet", hud, "0", 0, 0);
        var timer = Obj("Timer", hud, 2, 0);
        Text("TxtTimer", timer, "00:00", 0, 0);
        var life = Obj("Life", hud, 4, 0);
        Text("TxtLife", life, "", 0, 0);
        life.SetActive(false);
        Button("ButtonPause", hud, 6, 0).gameObject.AddComponent<ButtonPause>();
        var hudText = Obj("HUDText").AddComponent<HUDText>();
        hudText.txtText = Text("TxtHUD", hudText.gameObject, "", 0, 0);
        // Zero scale makes Host.Visible report the HUD text as off screen until something scales
        // it up.
        hudText.txtText.transform.localScale = Vector3.zero;

        var tutorial = Sprite("Tutorial");
        Button("ButtonSkipTutorial", tutorial, 3, -3).gameObject.AddComponent<ButtonSkipTutorial>();
        tutorial.SetActive(false);
        var block = Sprite("Block");
        block.SetActive(false);

        // The settings, game-over and finish popups are children of UIRoot, and UIRoot starts
        // inactive too. Both the settings and game-over popups contain a ButtonBackToMenu and a
        // ButtonReplay, so the host's GameObject.Find picks the first active match.
        var uiRoot = Obj("UIRoot");
        var setting = SoundButtons(Sprite("Setting", uiRoot));
        Button("ButtonBackToMenu", setting, -2, -2).gameObject.AddComponent<ButtonBackToMenu>();
        Button("ButtonReplay", setting, 2, -2).gameObject.AddComponent<ButtonReplay>();
        setting.SetActive(false);
        var gameOver = Sprite("PopupGameover", uiRoot);
        Button("ButtonBackToMenu", gameOver, -2, -2).gameObject.AddComponent<ButtonBackToMenu>();
        Button("ButtonReplay", gameOver, 2, -2).gameObject.AddComponent<ButtonReplay>();
        gameOver.SetActive(false);
        var finishGo = Sprite("PopupFinish", uiRoot);
        var finish = finishGo.AddComponent<PopupFinish>();
        finish.txtCoin = Label("TxtCoin", finishGo, -2, 0).gameObject.AddComponent<NumberWheel>();
        finish.txtStar = Label("TxtStar", finishGo, 0, 0).gameObject.AddComponent<NumberWheel>();
        finish.txtTimer = Label("TxtTime", finishGo, 2, 0);
        finish.particleList = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            var firework = Sprite("Firework", finishGo, i - 1, 2);
            firework.SetActive(false);
            finish.particleList.Add(firework);
        }
        finishGo.SetActive(false);
        uiRoot.SetActive(false);

        // The heart popup sits at y 8, past the 7.5 limit, so the host treats it as hidden; its
        // fade sprite is a separate inactive root.
        var heartGo = Sprite("PopupBuyHeart", null, 0, 8);
        var heart = heartGo.AddComponent<PopupBuyHeart>();
        heart.btnBuy = Button("ButtonBuy", heartGo, -1, -1);
        heart.btnExit = Button("ButtonExit", heartGo, 1, -1);
        heart.fade = Sprite("Fade");
        heart.fade.SetActive(false);

        // GameManager gets its popups, timer, life display and tutorial by direct reference, not
        // by lookup.
        var game = Obj("GameManager").AddComponent<GameManager>();
        game.uiRoot = uiRoot; game.popupFinish = finish; game.block = block; game.setting = setting;
        game.popupGameover = gameOver; game.timerObj = timer; game.life = life; game.tutorial = tutorial;

        // The controls sit at y −5: Left at −6, Right at −4, Fire at 4 and Jump at 6, named so
        // that "tap Left" reaches them.
        var controls = Obj("Controller", null, 0, -5);
        var controller = controls.AddComponent<Controller>();
        controller.buttonLeft = Button("Left", controls, -6, 0);
        controller.buttonRight = Button("Right", controls, -4, 0);
        controller.buttonJump = Button("Jump", controls, 6, 0);
        controller.buttonFire = Button("Fire", controls, 4, 0);
    }
}
