/*
 * Registers a named builder with Host for each scene. Each builder creates the scene's objects,
 * adds the project's scripts and points their fields at placeholder objects, texts and images,
 * often one object shared by several scripts. Add wraps each builder so that, once it has run,
 * Fill gives each script's still-empty public or SerializeField object, texture or component field
 * a placeholder named after the field. Positions matter, because the host fires triggers from
 * centre distances and the radii that Circle sets. Objects built switched off stay out of
 * Play.Screen until a script turns them on.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the scripts load, from the project's own components, wired as the scene
/// files would wire them (shared/SCENES.md). Art is a blank placeholder named after its field.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Host.Register keeps one builder per name, so registering a name again replaces the
        // earlier builder; Host.Load throws ArgumentException for any name not registered here.
        Add("menu", Menu);
        Add("intro", Cutscene<intro>);
        Add("beforeFight", Cutscene<beforeFight>);
        Add("ending", Cutscene<ending>);
        Add("afterFight", AfterFight);
        Add("death", Death);
        Add("bossfight", Bossfight);
    }

    static void Add(string name, Action build) => Host.Register(name, () =>
    {
        build();
        // The object list is copied first because Fill adds new objects to Host.objects while the
        // scripts are walked; for the same reason, scripts that Fill itself adds are not filled in
        // turn.
        foreach (var script in Host.Objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>())) Fill(script);
    });

    static void Menu()
    {
        var m = Make<menu>("menu");
        m.intro = Panel("intro", m.gameObject);
        m.pressx = Panel("pressx", m.gameObject);
        m.options = Obj("options", m.gameObject, false);
        m.copyright = Panel("copyright", m.gameObject, false);
        m.credits = Panel("credits", m.gameObject, false);
        m.hwtoPlay = Panel("hwtoPlay", m.gameObject, false);
        m.istreg = Panel("istreg", m.gameObject, false);
        m.blackscreen = Panel("blackscreen", m.gameObject, false);
        m.instructions = Obj("instructions", m.gameObject, false);
        m.keyInstruction = Text("keyInstruction", m.instructions, "X - SELECT    UP/DOWN - NEXT OPTION");
        m.opt1 = Text("opt1", m.instructions);
        m.opt2 = Text("opt2", m.instructions);
        m.opt3 = Text("opt3", m.instructions);
        m.opt4 = Text("opt4", m.instructions);
        m.opt5 = Text("opt5", m.instructions);
        m.music = Make<AudioSource>("music");

        // The menu's settings script shares the menu's options object, music and key text, so both
        // scripts drive the same objects; its options and optionsObj are one object.
        var s = Make<settings>("settings");
        s.inMenu = true;
        s.options = s.optionsObj = m.options;
        s.music = m.music;
        s.keyInstruction = m.keyInstruction;
        s.audioText = Text("audioText", m.options);
        s.fullscreenText = Text("fullscreenText", m.options);
        s.selectObj = Make<RectTransform>("selectObj", m.options);
        s.fps = Fps();

        Panel("cross", null).AddComponent<crossRotate>().rotationSpeed = 10;
    }

    static void Cutscene<T>() where T : MonoBehaviour
    {
        var c = Make<T>(typeof(T).Name);
        var dialogueObj = Obj("dialogueObj", c.gameObject);
        var artObj = Obj("artObj", c.gameObject);
        // The fields are reached by name through reflection because the generic T gives no access
        // to them; a type lacking one of these fields makes Set throw.
        Set(c, "dialogueObj", dialogueObj);
        Set(c, "artObj", artObj);
        Set(c, "name", Text("name", dialogueObj));
        Set(c, "dialogue", Text("dialogue", dialogueObj));
        Set(c, "art", Make<RawImage>("art", artObj));
        // Only a public field named bright is looked up; when the type has none, GetField gives
        // null and the ?. skips the whole call, so the bright panel is not even created.
        typeof(T).GetField("bright")?.SetValue(c, Panel("bright", c.gameObject, false));
    }

    static void AfterFight()
    {
        var a = Make<afterFight>("afterFight");
        a.box = Obj("box", a.gameObject, false);
        a.name = Text("name", a.box);
        a.dialogue = Text("dialogue", a.box);
        a.cindy = Obj("cindy", a.gameObject, false);
        a.cindyImage = Make<RawImage>("cindyImage", a.cindy);
        a.mindy = Obj("mindy", a.gameObject, false);
        a.mindyImage = Make<RawImage>("mindyImage", a.mindy);
        a.attack = Panel("attack", a.gameObject, false);
    }

    static void Death()
    {
        var d = Make<death>("death");
        d.instructions = Panel("instructions", d.gameObject, false);
        d.bright = Panel("bright", d.gameObject, false);
    }

    static void Bossfight()
    {
        var boss = Make<cindy>("boss");
        var turn = Make<actionSelection>("turn");
        var cb = Make<combo>("combo");
        var heal = Make<healing>("healing");
        var player = Make<playerHealth>("player");
        var set = Make<settings>("settings");

        var keys = Text("keyInstruction", null, "X - SELECT    UP/DOWN - NEXT OPTION");
        // One key text serves the turn menu, the boss and the combo; it is built active at root
        // level with its text, so it shows in the dump from the first frame.
        turn.keyInstruction = boss.keyInstruction = cb.keyInstruction = keys;
        turn.actionSelectionGroup = boss.selectAction = Obj("selectAction");
        turn.fight = Panel("fight", turn.actionSelectionGroup);
        turn.heal = Panel("heal", turn.actionSelectionGroup);
        turn.fightButtonAnim = boss.fightButtonAnim = turn.fight.AddComponent<Animator>();
        turn.healButtonAnim = turn.heal.AddComponent<Animator>();
        turn.cardSpinning = heal.cardSpinning = Make<Animator>("cardSpinning");

        boss.healthBar = boss.enemyHealthBar = cb.bossHealthbar = Obj("bossHealthbar", null, false);
        boss.damageResults = cb.damageDealt = Obj("damageDealt", null, false);
        cb.finalCombotxt = Text("finalCombotxt", cb.damageDealt);
        cb.finalPadstxt = Text("finalPadstxt", cb.damageDealt);
        cb.totaltxt = Text("totaltxt", cb.damageDealt);
        cb.damageDealtxt = Text("damageDealtxt", cb.damageDealt);
        cb.boss = heal.boss = boss.gameObject;
        cb.dialogueBox = Obj("dialogueBox", null, false);
        var taunts = cb.dialogueBox.AddComponent<cindyDialogues>();
        taunts.boss = boss.gameObject;
        taunts.dialoguetxt = Text("dialoguetxt", cb.dialogueBox);
        // The profile holds a LensDistortion so that a TryGet for it on this volume succeeds; Set
        // reaches postProcessingVolume whether or not it is public.
        var volume = Make<Volume>("postProcessing");
        volume.profile.components.Add(new LensDistortion());
        Set(cb, "postProcessingVolume", volume);

        // The pad attack: a cursor on a turning pivot and a ring of six pads, gaps between them.
        cb.attackingGroup = turn.attacking = Obj("attacking", null, false);
        var spinner = cb.attackingGroup.AddComponent<attackingEnemy>();
        spinner.hitArea = Obj("hitAreaPivot", cb.attackingGroup);
        // The cursor sits at distance 1 on a pivot at the origin, so turning the pivot moves it
        // round the ring the pads lie on.
        var cursor = Obj("cursor", spinner.hitArea, x: 1);
        cursor.AddComponent<hitArea>();
        Circle(cursor, 0.1f);
        cb.allPads = Obj("allPads", cb.attackingGroup);
        // Pad i sits at 30 + 60(i - 1) degrees on the unit circle: pad 1 at 30°, pad 6 at 330°. A
        // pad (radius 0.2) and the cursor (0.1) touch when their centres are under 0.3 apart, that
        // is within about 17° either side of the pad's angle. Between neighbours this leaves about
        // 26° of ring that touches no pad. The cursor starts at 0°, 30° from pads 1 and 6,
        // touching neither.
        for (int i = 1; i <= 6; i++)
        {
            var angle = (30 + 60 * (i - 1)) * Math.PI / 180;
            var p = Obj("pad" + i, cb.allPads, x: (float)Math.Cos(angle), y: (float)Math.Sin(angle));
            p.AddComponent<pad>();
            Circle(p, 0.2f);
            Set(cb, "pad" + i, p);
        }
        cb.padstxt = Text("padstxt", cb.attackingGroup);
        cb.comboText = Obj("comboText", cb.attackingGroup);
        cb.combotxt = Text("combotxt", cb.comboText);
        cb.praise = Obj("praise", cb.attackingGroup, false);
        cb.praisetxt = Text("praisetxt", cb.praise);

        heal.card1 = Card(1, out heal.cardCol1, out heal.txt1);
        heal.card2 = Card(2, out heal.cardCol2, out heal.txt2);
        heal.card3 = Card(3, out heal.cardCol3, out heal.txt3);
        heal.healed = Obj("healed", null, false);
        heal.calculation = Text("calculation", heal.healed);

        player.customHealth = 100;
        player.healthTxt = Text("playerHealth", null);
        boss.healthTxt2 = Text("bossHealth", null);
        boss.healthTxt = Text("damageResult", Obj("debug", null, false));

        set.inMenu = false;
        set.pause = Obj("pause", null, false);
        set.main = Panel("main", set.pause);
        set.options = Obj("options", set.pause, false);
        set.keyInstruction = Text("keyInstruction", set.pause);
        set.audioText = Text("audioText", set.options);
        set.fullscreenText = Text("fullscreenText", set.options);
        set.selectObj = Make<RectTransform>("selectObj", set.pause);
        set.fps = Fps();

        // Slashes: three slash pivots whose ready marker and trigger lie on the soul's ring.
        Arena("slashAttack", 1, out boss.slashAttack, out boss.heart);
        var slashCycle = boss.slashAttack.AddComponent<slashAttacks>();
        boss.slashes = Obj("slashes", boss.slashAttack, false);
        for (int i = 1; i <= 3; i++)
        {
            var s = Obj("slash." + i, boss.slashes).AddComponent<slashes>();
            s.heart = boss.heart;
            // Ready marker and trigger sit at x = 1 on a slash pivot at the origin, the soul's
            // distance from the centre; trigger and soul, radius 0.1 each, touch only when their
            // angles round the centre differ by under about 11.5°.
            s.ready = Panel("ready" + i, s.gameObject, false, 1);
            s.trigger = Hazard("trigger", s.gameObject, 1, 0, 0);
            s.trigger.SetActive(false);
            s.attack = Obj("attack", s.gameObject, false);
            Set(slashCycle, "slash" + i, s.gameObject);
            Set(slashCycle, "ready" + i, s.ready);
        }

        // Homing knives, off the ring but a few dashes from the soul.
        var knifeSoul = Arena("knifeAttack", 1, out boss.knifeAttack, out boss.heart2);
        var thrower = boss.knifeAttack.AddComponent<knifeAttacks>();
        // The soul starts at (1, 0) and each knife 1.2 from it: knife 1 at (2.2, 0), knives 2 and
        // 3 at (1, 1.2) and (1, -1.2).
        thrower.knife1 = boss.knife1 = Knife(1, boss.knifeAttack, knifeSoul, 2.2f, 0);
        thrower.knife2 = boss.knife2 = Knife(2, boss.knifeAttack, knifeSoul, 1, 1.2f);
        thrower.knife3 = boss.knife3 = Knife(3, boss.knifeAttack, knifeSoul, 1, -1.2f);

        // Shield knives: the soul at the centre, a shield on the ring, knives thrown from a turning spawn
        // whose four points lie close together, so the shield can stop them all.
        var shieldSoul = Arena("knifeAttackShield", 0, out boss.knifeAttackShield, out var shieldPivot);
        var volley = boss.knifeAttackShield.AddComponent<shieldKnifeAttack>();
        // With radius 0 the soul stays at the centre while the shield rides the same pivot at 0.5,
        // so turning the pivot swings the shield round the soul.
        var guard = Obj("shield", shieldPivot, x: 0.5f);
        guard.AddComponent<shield>();
        Circle(guard, 0.3f);
        boss.spawn = Obj("spawn", boss.knifeAttackShield);
        boss.warningPos = Obj("warningPos", boss.spawn, x: 2);
        boss.warning = Panel("warning", boss.knifeAttackShield, false);
        for (int i = 1; i <= 4; i++)
        {
            // Point i lies at 10i - 25 degrees and distance 2: -15°, -5°, 5° and 15°, all within a
            // 30° arc.
            var angle = (10 * i - 25) * Math.PI / 180;
            var point = Obj("spawn" + i, boss.spawn, x: 2 * (float)Math.Cos(angle), y: 2 * (float)Math.Sin(angle));
            var k = Hazard("knifeShield" + i, boss.knifeAttackShield, 0, 0, 0);
            k.SetActive(false);
            var thrown = k.AddComponent<knife2>();
            thrown.pos = point.transform;
            thrown.target = shieldSoul;
            thrown.speed = 8;
            Set(volley, "knife" + i, k);
            Set(boss, "knifeShield" + i, k);
        }

        boss.knivesSpinningAttack = Spinning("knivesSpinningAttack", 4);
        boss.knivesSpinningAttack2 = Spinning("knivesSpinningAttack2", 6);
    }

    /// <summary>A defense arena (off): defense1 turns a pivot that carries the soul at this radius.</summary>
    static GameObject Arena(string name, float radius, out GameObject arena, out GameObject pivot)
    {
        arena = Obj(name, null, false);
        var defense = arena.AddComponent<defense1>();
        defense.rotationSpeed = 12;
        // The pivot is what defense1 turns, so the soul, placed at x = radius on it, circles the
        // centre at that distance; with radius 0 it does not move.
        defense.controller = pivot = Obj("heart", arena);
        var soul = Obj("soul", pivot, x: radius);
        soul.tag = "hitArea";
        Circle(soul, 0.1f);
        return soul;
    }

    static GameObject Hazard(string name, GameObject parent, float x, float y, int damageType)
    {
        var h = Obj(name, parent, x: x, y: y);
        var hurt = h.AddComponent<getDamaged>();
        hurt.dmg = 5;
        hurt.damageType = damageType;
        // With damage type 0 the hazard is its own trigger; other types leave trigger unset here.
        if (damageType == 0) hurt.trigger = h;
        Circle(h, 0.1f);
        return h;
    }

    static GameObject Knife(int i, GameObject arena, GameObject soul, float x, float y)
    {
        var k = Hazard("knife" + i, arena, x, y, 1);
        k.SetActive(false);
        k.AddComponent<knife>().target = soul;
        return k;
    }

    static GameObject Spinning(string name, int count)
    {
        Arena(name, 1, out var arena, out _);
        var spin = arena.AddComponent<knivesSpinning>();
        spin.knives = Obj("knives", arena, false);
        for (int i = 0; i < count; i++)
        {
            // Knife i sits at 180/count + 360/count·i degrees on the unit ring: 45°, 135°, 225°
            // and 315° for four, 30° to 330° in 60° steps for six. The soul starts at 0°, midway
            // between two knives.
            var angle = (180.0 / count + 360.0 / count * i) * Math.PI / 180;
            Hazard("knife" + (i + 1), spin.knives, (float)Math.Cos(angle), (float)Math.Sin(angle), 1);
        }
        return arena;
    }

    static GameObject Card(int i, out RawImage colour, out TMP_Text value)
    {
        var card = Panel("card" + i, null, false);
        colour = card.GetComponent<RawImage>();
        value = Text("txt" + i, card);
        return card;
    }

    static GameObject Fps()
    {
        var fps = Obj("fps", null, false);
        fps.AddComponent<FPSDisplay>();
        return fps;
    }

    static GameObject Obj(string name, GameObject parent = null, bool on = true, float x = 0, float y = 0)
    {
        var o = new GameObject(name, parent);
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(on);
        return o;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>An object that shows a blank placeholder image named after it.</summary>
    static GameObject Panel(string name, GameObject parent, bool on = true, float x = 0)
    {
        var o = Obj(name, parent, on, x);
        o.AddComponent<RawImage>().texture = new Texture { name = name };
        return o;
    }

    static TMP_Text Text(string name, GameObject parent, string text = "")
    {
        var t = Make<TMP_Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The host counts two circles as touching when their centres are closer than the sum of their
    /// radii.
    /// </summary>
    static void Circle(GameObject o, float radius) => o.AddComponent<Collider2D>().radius = radius;

    /// <summary>
    /// GetField gives null when the type has no such instance field, and the SetValue call then
    /// throws NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Gives every field that the scene left empty a leaf object, component or texture named after it.</summary>
    static void Fill(MonoBehaviour script)
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Skips fields already set and fields neither public nor marked SerializeField;
            // value-type fields are never null, so they are always skipped.
            if (f.GetValue(script) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
            // An empty GameObject field gets an active child of the script's object named after
            // the field; Texture fields get a bare texture, Component fields a new child carrying
            // a component of the field's type, and any other type stays null.
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Obj(f.Name, script.gameObject));
            else if (typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(script, new Texture { name = f.Name });
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, Obj(f.Name, script.gameObject).AddComponent(f.FieldType));
        }
    }
}
