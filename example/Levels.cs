// The level prefabs "level01".."level16" and "TileMap1".."TileMap16", served through Resources. Every
// level is one course walked left to right; each fourth level is a countdown level, without hazards.
using System.Collections.Generic;
using Holoville.HOTween.Path;
using UnityEngine;
using static Scenes;

public static class Levels
{
    /// <summary>
    /// Each path is built once and reused, so later loads return the same prefab; a path that
    /// matches neither pattern is stored as null and keeps returning null.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public static Object Load(string path)
    {
        if (!made.TryGetValue(path, out var prefab))
        {
            int n;
            // "level8" parses to 8, and 8 % 4 == 0 makes it a countdown level; the same holds for
            // 4, 12 and 16. Loop.Prefab keeps the objects out of the scene.
            if (path.StartsWith("level") && int.TryParse(path.Substring(5), out n) && n >= 1 && n <= 16) prefab = Loop.Prefab(() => Level(n % 4 == 0));
            else if (path.StartsWith("TileMap") && int.TryParse(path.Substring(7), out n) && n >= 1 && n <= 16) prefab = Loop.Prefab(TileMap);
            made[path] = prefab;
        }
        return prefab;
    }

    /// <summary>
    /// Every collider is a trigger unless trigger is false; the ground, the walls, the player, the
    /// brick and the ice block pass false so they are solid.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, string tag = "Untagged", bool trigger = true)
    {
        var g = Obj(name, parent, x, y);
        g.tag = tag;
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector3(w, h);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// Name and tag both take the tag, so an item can be found either way; each item is a 0.6
    /// square centred at height 0.5, just above the ground top.
    /// </summary>
    static GameObject Item(string tag, GameObject parent, float x)
    {
        return Box(tag, parent, x, 0.5f, 0.6f, 0.6f, tag);
    }

    /// <summary>
    /// The sprite animator is added before T, so it is already on the object whenever T looks for
    /// it.
    /// </summary>
    static T Animated<T>(GameObject g) where T : Component
    {
        g.AddComponent<tk2dSpriteAnimator>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Takes flat x,y pairs: (48, 3, 52, 3) gives the points (48,3) and (52,3). An odd count throws
    /// when xy[i + 1] is read.
    /// </summary>
    static HOPath Path(GameObject g, params float[] xy)
    {
        var path = g.AddComponent<HOPath>();
        for (int i = 0; i < xy.Length; i += 2) path.points.Add(new Vector3(xy[i], xy[i + 1]));
        return path;
    }

    /// <summary>
    /// Pooled objects are roots with no parent, 0.3 units square; solid makes the box non-trigger,
    /// body adds a Rigidbody2D (kinematic only for "Bullet"), and only "Bomb" gets the TRAP tag.
    /// </summary>
    static Transform Pooled<T>(string name, bool solid, bool body) where T : Component
    {
        var g = Box(name, null, 0, 0, 0.3f, 0.3f, name == "Bomb" ? Tags.TRAP : "Untagged", !solid);
        if (body) g.AddComponent<Rigidbody2D>().isKinematic = name == "Bullet";
        g.AddComponent<T>();
        return g.transform;
    }

    /// <summary>
    /// The ground is 86 wide centred at 37.5, spanning x −5.5 to 80.5 with its top at y 0; 10-tall
    /// walls stand at −5.5, at the door (45.5) and at 80.5.
    /// </summary>
    static GameObject TileMap()
    {
        var map = Obj("TileMap");
        Box("Ground", map, 37.5f, -0.5f, 86, 1, trigger: false);
        Box("WallStart", map, -5.5f, 5, 1, 10, trigger: false);
        Box("WallDoor", map, 45.5f, 5, 1, 10, trigger: false);
        Box("WallEnd", map, 80.5f, 5, 1, 10, trigger: false);
        return map;
    }

    /// <summary>
    /// All objects sit at local x positions along the course: pickups from 3 to 16, then switches,
    /// traps and platforms, and the finish at 70. Countdown levels leave out the life pickup and
    /// every Tags.MONSTER and Tags.TRAP object.
    /// </summary>
    static GameObject Level(bool countdown)
    {
        var level = Obj("level");
        var map = Obj("MapManager", level).AddComponent<MapManager>();
        map.gameType = countdown ? MapManager.GameType.CountDownTimer : MapManager.GameType.Normal;
        map.countdownTimer = 90;

        // The player's 1-tall box centred at 0.5 rests on the ground top at y 0; it is solid so
        // the character controller collides with it.
        var player = Box("Player", level, 0, 0.5f, 0.8f, 1, "Player", false);
        player.layer = LayerMask.NameToLayer(Layers.PLAYER);
        player.AddComponent<CharacterController2D>();
        player.AddComponent<Animator>();
        player.AddComponent<CharacterMove>();
        var ai = player.AddComponent<CharacterAI>();
        ai.shoot = Obj("Shoot", player, 0.6f, 0).transform;
        var particle = Pooled<ExplosionAI>("Particle", false, false);
        // One pooled particle serves all five effects, so each of them clones the same prefab.
        ai.particleCoin = ai.particleStar = ai.particleKey = ai.particleDie = ai.particleCheckPoint = particle;
        ai.bullet = Pooled<BulletAI>("Bullet", true, true);
        ai.bullet.GetComponent<BulletAI>().explosion = Pooled<ExplosionAI>("Explosion", false, false);

        Item(Tags.COIN, level, 3);
        Item(Tags.COIN, level, 5);
        Item(Tags.STAR, level, 7);
        Item(Tags.KEY, level, 9);
        Item(Tags.BULLET_REWARD, level, 11).AddComponent<BulletRewardAI>();
        if (!countdown) Item(Tags.LIFE, level, 13);
        Item(Tags.CHECKPOINT, level, 16);
        if (!countdown)
        {
            Box(Tags.MONSTER, level, 20, 0.5f, 0.8f, 1, Tags.MONSTER);
            Box(Tags.TRAP, level, 24, 0.25f, 1, 0.5f, Tags.TRAP);
        }
        // The first gravity table rests near the ground at x 28. The second is built as a
        // GravityTableMain of type Hidden, up at height 4, and the switch at x 32 is linked to it
        // through gravityMain.
        Animated<GravityTableAI>(Box(Tags.GRVITY_TABLE, level, 28, 0.1f, 1, 0.2f, Tags.GRVITY_TABLE)).force = 6;
        var table = Animated<GravityTableAI>(Box("GravityTableMain", level, 34, 4, 1, 0.2f, Tags.GRVITY_TABLE)).gameObject.AddComponent<GravityTableMain>();
        table.gravityType = GravityTableMain.GravityType.Hidden;
        table.speed = 0.5f;
        Animated<GravityTableOpen>(Box(Tags.GRVITY_TABLE_OPEN, level, 32, 0.5f, 0.6f, 1, Tags.GRVITY_TABLE_OPEN)).gravityMain = table;
        // The switch at x 36 holds two hidden chains at x 37 and 38, height 4, in its chainList.
        var chains = Animated<ChainOpen>(Box(Tags.CHAIN_OPEN, level, 36, 0.5f, 0.6f, 1, Tags.CHAIN_OPEN));
        chains.chainList = new List<ChainAI>();
        for (int i = 0; i < 2; i++)
        {
            var chain = Obj("Chain", level, 37 + i, 4).AddComponent<ChainAI>();
            chain.type = ChainAI.ChainType.Hidden;
            chains.chainList.Add(chain);
        }
        var ice = Box(Tags.ICE_TRAP, level, 40, 0.5f, 1, 1, Tags.ICE_TRAP, false);
        ice.AddComponent<Renderer>();
        Animated<IceAI>(ice);
        // The door at x 44 stands just before the WallDoor at 45.5; doorOpen points at the exit
        // marker at x 60, beyond that wall.
        Animated<DoorAI>(Box(Tags.DOOR, level, 44, 0.5f, 0.6f, 1, Tags.DOOR)).doorOpen = Obj("DoorExit", level, 60, 0.5f).transform;

        // A solid platform at height 3 with a path from x 48 to 52, moved by BrickMoveAI in
        // MoveByPath mode.
        var brick = Box("Brick", level, 48, 3, 2, 0.5f, trigger: false);
        Path(brick, 48, 3, 52, 3);
        brick.AddComponent<BrickMoveAI>().moveType = BrickMoveAI.BrickMoveType.MoveByPath;
        Obj("Rotate", level, 56, 4).AddComponent<Rotate>().speed = 2;
        if (!countdown)
        {
            // This trap's path runs straight down from y 8 to 5 at x 42.5; its ray runs from 0.2
            // to 3 on the same x, so it spans the player's height above the ground.
            var rayTrap = Box(Tags.TRAP, level, 42.5f, 8, 0.8f, 0.8f, Tags.TRAP);
            Path(rayTrap, 42.5f, 8, 42.5f, 5);
            var trap = Animated<TrapAI>(rayTrap);
            trap.trapMoveType = TrapAI.TrapMoveType.MoveByPathRayCast;
            trap.beginRay = Obj("RayBegin", level, 42.5f, 0.2f).transform;
            trap.endRay = Obj("RayEnd", level, 42.5f, 3).transform;
            var saw = Box(Tags.TRAP, level, 46.5f, 8, 0.8f, 0.8f, Tags.TRAP);
            Path(saw, 46.5f, 8, 50, 8);
            Animated<TrapAI>(saw).trapMoveType = TrapAI.TrapMoveType.MoveByPath;
            // The walker's path runs from x 54 to 58 at height 8 in MoveByPathAndReserve mode,
            // with prefix "saw".
            var walker = Box(Tags.TRAP, level, 54, 8, 0.8f, 0.8f, Tags.TRAP);
            Path(walker, 54, 8, 58, 8);
            var walkerAI = Animated<TrapAI>(walker);
            walkerAI.trapMoveType = TrapAI.TrapMoveType.MoveByPathAndReserve;
            walkerAI.prefix = "saw";
            // The bomber's path runs from x 47 to 58 at height 6; its bullet is the pooled Bomb,
            // tagged TRAP and given a Rigidbody2D.
            var bomber = Obj("DropBomb", level, 47, 6);
            Path(bomber, 47, 6, 58, 6);
            bomber.AddComponent<DropBombAI>().bullet = Pooled<BombExplosion>("Bomb", false, true);
        }

        // The second key at x 66 comes after CanGat at 64, and the finish gate at 70 lies inside
        // the end wall at 80.5.
        Animated<CanGat>(Box(Tags.CANGAT, level, 64, 0.5f, 0.6f, 1, Tags.CANGAT));
        Item(Tags.KEY, level, 66);
        Animated<GateFinish>(Box(Tags.GATE_FINISH, level, 70, 0.5f, 0.6f, 1, Tags.GATE_FINISH));
        return level;
    }
}
