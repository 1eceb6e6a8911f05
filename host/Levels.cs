// Stand-in for the prefabs and level assets made in the Unity editor, built in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs (under an inactive root kept across loads) and the level data built from them.
/// </summary>
public static partial class Host
{
    static readonly Dictionary<string, GameObject> P = new Dictionary<string, GameObject>();
    static Transform prefabs;

    // The frame of walls every level has, so every beam ends on something.
    const string Frame = "Wall 0 3.7 0 9.8 0.4;Wall 0 -3.7 0 9.8 0.4;Wall -4.7 0 0 0.4 7.8;Wall 4.7 0 0 0.4 7.8;";

    // One entry per item: prefab x y [angle [scale x [scale y]]]. A switch drives the entry after it.
    static readonly string[] Levels =
    {
        // 1 (tutorial): turn the laser onto the target.
        "Laser 0 -2.5;Target -2.5 0",
        // 2 (tutorial): over the wall by a mirror.
        "Laser -3 -2.5 30;Wall 0 0 0 0.4 4;Mirror -3 2.5 45;Target 3 2.5",
        // 3 (tutorial): the magnet.
        "Laser 2.5 -2.5;Magnet -2.5 -2.5;Target -2.5 2.5",
        // 4: two coins and an ice coin give three stars.
        "Laser 0 -3;Coin -2 -1;IceCoin -2 1;Coin 2 -1;Target 2 1",
        // 5: burn and melt the way to the target.
        "Laser 0 -3 90;WoodFire -2 -1;BallWood 2 -1;BoxWood 0 -1.2;Ice 0 0.6;Target 0 2.5",
        // 6: a flip laser, three mirrors and a bomb.
        "FlipLaser -3.5 -2.5;Mirror -3.5 2.5 45;Mirror 3.5 2.5 -45;Mirror 3.5 -0.5 45;Bomb 1 -0.5;Target -2 -0.5",
        // 7: switches open a door and start a fan.
        "Laser 0 -3 90;Switch -3 -1;Door 0 1.5;Switch 3 -1;Fan 3 1.5;Target 0 2.8",
        // 8: one lift brings a mirror, another clears the way.
        "Laser 0 -3 90;Switch -3 -1;MirrorLift -2.5 1 45 1.3;BlockPoint -3.4 1 0 0.1 0.6;BlockPoint 0.6 1 0 0.1 0.6;"
            + "Switch 3 -1;GateLift 2 1 0 1.3;BlockPoint 2 0.2 0 0.6 0.1;BlockPoint 2 3.25 0 0.6 0.1;Target 3.8 1",
        // 9: a cosmic door on a lift sends a crate to the exit; a pusher and a popped-up arm.
        "Laser 0 -3 90;Switch -3 -1;DoorLift -3.9 2 0 1.3;SpecialPoint -3.9 2.8 0 0.6 0.1;SpecialPoint -3.9 -1.2 0 0.6 0.1;"
            + "Crate -3.9 0;CosmicExit 2.5 2.5;Switch 1.5 0;PoppedUp 1.5 1.8;Switch 3 -1;Pusher 3 1;Target -1.5 2.5",
        // 10: through the cosmic door; glass, spring and metal.
        "Laser 0 -3;Wall -0.3 -0.8 0 1 0.3;CosmicDoor -2 -1;CosmicExit 2 -1;Target -0.5 1.5;GlassMirror 3.5 -2.5 45;"
            + "Spring -3.8 -3;BallMetal 3.8 3;BoxMetal -3.8 3",
    };

    static AssetLevelData Level(string spec)
    {
        var a = ScriptableObject.CreateInstance<AssetLevelData>();
        foreach (var e in (Frame + spec).Split(';'))
        {
            var w = e.Split(' ');
            float N(int i, float d) => i < w.Length ? float.Parse(w[i], Inv) : d;
            a.Add(new LevelObject
            {
                prefab = P[w[0]],
                position = new Vector3(N(1, 0), N(2, 0), 0),
                rotation = new Vector3(0, 0, N(3, 0)),
                scale = new Vector3(N(4, 1), N(5, N(4, 1)), 1),
            });
        }
        return a;
    }

    // A prefab: sprite, box collider, layer and tag as given.
    static GameObject Pf(string name, string sprite = null, float w = 0, float h = 0, int layer = ItemLayer, string tag = null, Transform parent = null)
    {
        var g = Go(name, parent ?? prefabs);
        g.layer = layer;
        if (sprite != null)
        {
            Sr(g, sprite);
        }
        if (w > 0)
        {
            Box(g, w, h, 0, 0, layer != ItemLayer);
        }
        if (tag != null)
        {
            g.tag = tag;
        }
        if (parent == null)
        {
            P[name] = g;
        }
        return g;
    }

    // An item the beam sets off: its timer, its action and, if it can go, undo.
    static T Fired<T>(string name, float w, float h, bool undo = true) where T : Component
    {
        var g = Pf(name, name, w, h);
        g.AddComponent<TimeFireManager>().TimeFire = 1;
        if (undo)
        {
            g.AddComponent<ItemForUndo>();
        }
        return g.AddComponent<T>();
    }

    static T Beam<T>(GameObject g) where T : Laser
    {
        var l = g.AddComponent<T>();
        g.AddComponent<LineRenderer>();
        l.layerMask = 1 << ItemLayer;
        l.HitEffect = P["LaserHit"];
        Set(l, "_maxDistance", 20f);
        return l;
    }

    static T Lift<T>(string name, float w, float h, string tag = null) where T : Component
    {
        var g = Pf(name, name, w, h, ItemLayer, tag);
        g.AddComponent<Rigidbody2D>();
        return g.AddComponent<T>();
    }

    static void BuildPrefabs()
    {
        var root = new GameObject("Prefabs");
        root.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(root);
        prefabs = root.transform;

        // Effects and pools.
        Pf("LaserHit", "Spark", 0.2f, 0.2f, IgnoreLayer, "LaserHit").AddComponent<Rigidbody2D>();
        var light = Beam<LaserLightEffect>(Pf("LaserLightEffect", null, 0, 0, 0));
        light.IsNotRayHitEvent = true;
        Beam<LaserPool>(Pf("LaserPool", null, 0, 0, 0));
        var fire = Pf("FireWoodEffect", null, 0, 0, 0).AddComponent<WoodFireEffect>();
        fire.FireParticle = Pf("Fire", "Fire", 0, 0, 0, null, fire.transform);
        fire.SmokeParticle = Pf("Smoke", "Smoke", 0, 0, 0, null, fire.transform);
        fire.SmokeParticle.SetActive(false);
        Pf("IceSmokeEffect", "IceSmoke", 0, 0, 0).AddComponent<IceSmokeEffect>();
        Pf("ExplosionEffect", "ExplosionFlash", 0, 0, 0).AddComponent<ExplosionEffect>();
        Pf("Explosion", "Blast", 0, 0, 0).AddComponent<Explosion>();
        Pf("ThroughCosmicEffect", "CosmicFlash", 0, 0, 0).AddComponent<ThroughCosmicEffect>();
        Pf("Suction", "Suction", 0, 0, 0);
        var shards = Pf("BreakMirror", null, 0, 0, 0);
        for (int i = 0; i < 3; i++)
        {
            var s = Pf("Shard", "GlassShard", 0, 0, 0, null, shards.transform);
            s.transform.localPosition = new Vector3(i * 0.3f - 0.3f, 0, 0);
            s.AddComponent<Rigidbody2D>();
            s.AddComponent<PieceMirrorBreak>().timeToLive = 1;
        }
        var comet = P["Comet"] = Go("Comet", prefabs);
        comet.AddComponent<Image>().sprite = S("Comet");
        comet.AddComponent<EffectCometFly>();
        Box(comet, 100, 100, 0, 0, true);
        comet.AddComponent<Rigidbody2D>();
        for (int i = 0; i < 5; i++)
        {
            var b = Go("StarBlink" + i, prefabs);
            b.AddComponent<Image>().sprite = S("StarBlink" + i);
            b.AddComponent<EffectBlink>();
            P[b.name] = b;
            var tw = Pf("Twinkle" + i, "Twinkle" + i, 0, 0, 0);
            var eb = tw.AddComponent<EffectBlink>();
            eb.PosX = 4;
            eb.PosY = 3;
        }

        // Lasers.
        var laser = Pf("Laser", "Laser", 0.6f, 0.6f);
        Beam<LaserRotation>(laser).laserLightEffect = light;
        var swap = laser.AddComponent<HandlerActiveSwap>();
        // The handle: a ring of four bars round the centre, in front of the laser.
        var handle = swap.Swap = Pf("Handle", "RotateHandle", 0, 0, IgnoreLayer, null, laser.transform);
        handle.transform.localPosition = new Vector3(0, 0, -1);
        Box(handle, 0.4f, 1.4f, 0.5f, 0);
        Box(handle, 0.4f, 1.4f, -0.5f, 0);
        Box(handle, 1.4f, 0.4f, 0, 0.5f);
        Box(handle, 1.4f, 0.4f, 0, -0.5f);
        handle.AddComponent<RotationController>().deltaReduce = 5;
        handle.SetActive(false);

        var flip = Pf("FlipLaser", "FlipLaser", 0.6f, 0.6f);
        var fl = Beam<LaserFlip>(flip);
        fl.laserLightEffect = light;
        fl.directionLaser = DirectionLaser.LEFT;
        flip.AddComponent<Rigidbody2D>();
        flip.AddComponent<HandlerLaserFlip>().Bg = Pf("Arrow", "FlipArrow", 0, 0, 0, null, flip.transform).transform;

        // Walls, mirrors and items the beam sets off.
        Pf("Wall", "Wall", 1, 1);
        Pf("Mirror", "Mirror", 1.2f, 0.15f, ItemLayer, "Mirrors");
        var target = Pf("Target", "Target");
        target.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.4f, -0.4f), new Vector2(0.4f, -0.4f), new Vector2(0.4f, 0.4f), new Vector2(-0.4f, 0.4f) };
        target.AddComponent<TimeFireManager>().TimeFire = 1;
        var tg = target.AddComponent<Target>();
        tg.EyeGreen = Pf("EyeGreen", "EyeGreen", 0, 0, 0, null, target.transform).GetComponent<SpriteRenderer>();
        tg.Effect = Pf("Glow", "TargetGlow", 0, 0, 0, null, target.transform).GetComponent<SpriteRenderer>();
        Fired<Coin>("Coin", 0.5f, 0.5f, false);
        Fired<IceCoin>("IceCoin", 0.6f, 0.6f, false).ObjInstance = P["Coin"];
        Fired<BoxWood>("BoxWood", 0.8f, 0.8f);
        Fired<WoodFire>("WoodFire", 0.8f, 0.4f);
        Fired<Ice>("Ice", 0.8f, 0.8f);
        Fired<Bomb>("Bomb", 0.6f, 0.6f).ExplosionObj = P["Explosion"];
        Fired<BallWood>("BallWood", 0.6f, 0.6f, false);
        var sw = Fired<ButtonActiveItem>("Switch", 0.6f, 0.6f, false);
        sw.spr = sw.GetComponent<SpriteRenderer>();
        sw.lstSpr = new[] { S("SwitchOn"), S("SwitchOff") };
        sw.spr.sprite = sw.lstSpr[1];
        sw.timeRestore = 2;
        var glass = Pf("GlassMirror", "GlassMirror", 1.2f, 0.15f, ItemLayer, "Mirrors");
        glass.AddComponent<ItemForUndo>();
        var mb = glass.AddComponent<MirrorBreak>();
        mb.ForceBreak = 2;
        mb.BreakMirrorEffect = shards;

        // What switches drive.
        var door = Pf("Door").AddComponent<DoorBlock>();
        door.LstDoor = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            door.LstDoor[i] = Pf(i == 0 ? "LeafLeft" : "LeafRight", "DoorLeaf", 0.34f, 0.2f, ItemLayer, null, door.transform).transform;
            door.LstDoor[i].localPosition = new Vector3(i == 0 ? -0.16f : 0.16f, 0, 0);
        }
        var fan = Pf("Fan", "Fan", 0.6f, 0.6f).AddComponent<Fan>();
        fan.Propeller = Pf("Propeller", "Propeller", 0, 0, 0, null, fan.transform).transform;
        fan.Wind = Pf("Wind", null, 0, 0, IgnoreLayer, null, fan.transform).AddComponent<AreaEffector2D>();
        fan.Wind.transform.localPosition = new Vector3(0, 1, 0);
        Pf("WindEffect", "Wind", 0, 0, 0, null, fan.Wind.transform);
        fan.Wind.gameObject.SetActive(false);
        fan.SpeedRotate = 100;
        fan.ForceWind = 10;
        fan.TimeMaxSpeed = 2;
        fan.IsFanRight = true;
        Lift<ElevatorMoveHorizontal>("MirrorLift", 1, 0.15f, "Mirrors").IsMoveToRight = true;
        Lift<ElevatorMoveVertical>("GateLift", 0.2f, 1).IsMoveToTop = true;
        var doorLift = Lift<ElevatorMoveVerticalSpecial>("DoorLift", 0.6f, 0.6f, Common.CosmicDoor);
        doorLift.GetComponent<BoxCollider2D>().isTrigger = true;
        doorLift.gameObject.AddComponent<CosmicDoor>();
        Pf("BlockPoint", "BlockPoint", 1, 1, IgnoreLayer, "BlockPoint");
        Pf("SpecialPoint", "SpecialPoint", 1, 1, IgnoreLayer, "Block_Point_Special");
        // The pusher returns to its parent's position.
        var pusher = Pf("Pusher");
        Pf("Arm", "PusherArm", 0.6f, 0.3f, ItemLayer, null, pusher.transform).AddComponent<Rigidbody2D>().gameObject.AddComponent<Pusher>();
        var pop = Lift<PoppedUp>("PoppedUp", 1, 0.2f);
        pop.IsPoppedUpRight = true;
        pop.AngleThrow = 60;
        pop.Speed = 0.3f;

        // Cosmic door and exit, the crate that goes through, the magnet, springs and metal.
        var cosmic = Pf("CosmicDoor", "CosmicDoor", 0.8f, 0.8f, ItemLayer, Common.CosmicDoor);
        cosmic.GetComponent<BoxCollider2D>().isTrigger = true;
        cosmic.AddComponent<CosmicDoor>();
        Pf("CosmicExit", "CosmicExit").AddComponent<CosmicExit>().laserPool = P["LaserPool"].GetComponent<LaserPool>();
        var crate = Lift<ThrowCosmic>("Crate", 0.4f, 0.4f);
        crate.gameObject.AddComponent<ItemForUndo>();
        var magnet = Pf("Magnet", "MagnetOff", 0.6f, 0.6f).AddComponent<Magnet>();
        magnet.spr = magnet.GetComponent<SpriteRenderer>();
        magnet.lstSpr = new[] { S("MagnetOn"), S("MagnetOff") };
        magnet.SuctionObj = P["Suction"];
        Pf("Spring", "Spring", 0.6f, 0.3f).AddComponent<Spring>();
        Lift<BallMetal>("BallMetal", 0.5f, 0.5f);
        Lift<BoxMetal>("BoxMetal", 0.6f, 0.6f);
    }
}
