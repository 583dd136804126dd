/*
 * Drives the boss fight scene by feeding key presses and waits through the shared Player helpers,
 * then checks the screen text and the static fields of the game's classes. The helpers build on
 * each other: Fight starts the scene and waits past the menu's opening delay, HitPad steps frames
 * until the cursor overlaps a pad, and FullCombo and Heal chain these into whole player turns.
 * Much of the game's state lives in static fields and carries between calls within a test. Tests
 * often set those fields directly, such as boss health, the dialogue index or the heal roll, to
 * reach a case quickly, then step a frame so the game reacts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BossfightTests : Player
{
    /// <summary>From the fight's start, once the menu's input has opened.</summary>
    static string Fight(params string[] lines) => Start("bossfight", new[] { "wait 1.1" }.Concat(lines).ToArray());

    static GameObject Get(string name) => GameObject.Find(name);

    /// <summary>Steps frames until the cursor touches a pad, then presses X; gives the pad's type.</summary>
    static int HitPad()
    {
        // The hitArea component's touching flag reports overlap, and the static targetedPad names
        // the pad under the cursor.
        var cursor = Get("cursor").GetComponent<hitArea>();
        Host.Frame();
        // The search stops after 600 frames, ten seconds at the 60 frames a second the FPS test
        // shows, so a cursor that never reaches a pad fails the assertion instead of hanging.
        for (int i = 0; i < 600 && !cursor.touching; i++) Host.Frame();
        Assert.True(cursor.touching);
        // The type is read before X is pressed, so it belongs to the pad that gets hit.
        var type = Get(hitArea.targetedPad).GetComponent<pad>().padType;
        Do("X");
        return type;
    }

    /// <summary>Picks fight, hits six pads and waits until the hit has landed.</summary>
    static string FullCombo()
    {
        // Fight is the option selected when the menu opens, so X alone picks it.
        Do("X", "wait 1.5");
        for (int i = 0; i < 6; i++) HitPad();
        return Do("wait 9");
    }

    /// <summary>Picks heal, deals the three cards and waits until the boss's attack is under way.</summary>
    static string Heal() => Do("DownArrow", "X", "wait 1.1", "X", "X", "X", "wait 4");

    /// <summary>The soul's tag stops hazards from hurting it, so that a test can see many turns.</summary>
    static void Untouchable()
    {
        // The hazard test later sets the tag back to hitArea so that hazards count again.
        foreach (var soul in Host.Objects.Where(o => o.name == "soul")) soul.tag = "Untagged";
    }

    /// <summary>
    /// The assertions below compare this value with degree figures such as 45 and 144.
    /// </summary>
    static float Angle(string name) => Get(name).transform.rotation.z;

    [Fact]
    public void TurnMenuOpensAfterOneSecondWrapsAndPicks()
    {
        // This press comes before the one-second opening, so the selection stays at 0.
        Start("bossfight", "DownArrow");
        Assert.Equal(0, actionSelection.selected);
        Do("wait 1", "DownArrow");
        Assert.Equal(1, actionSelection.selected);
        // With two options the marker wraps: down from 1 gives 0, and up from 0 gives 1.
        Do("DownArrow");
        Assert.Equal(0, actionSelection.selected);
        Do("UpArrow");
        Assert.Equal(1, actionSelection.selected);
        var screen = Do("X");
        Assert.Contains("keyInstruction: X - PICK", screen);
        Assert.DoesNotContain("fight: [fight]", screen);
    }

    [Fact]
    public void PadsCountRefillTheBarSpeedTheCursorAndAMissCostsTen()
    {
        Fight("X", "wait 1.5");
        // Waits until the cursor has left every pad, so that the next X is a miss.
        for (int i = 0; i < 600 && Get("cursor").GetComponent<hitArea>().touching; i++) Host.Frame();
        var bar = combo.barValue;
        Do("X");
        // The miss takes 10 from the bar, and a further 0.4 drains within the same step.
        Assert.Equal(bar - 10 - 0.4f, combo.barValue, 2);
        var direction = attackingEnemy.direction;
        var type = HitPad();
        Assert.Contains("padstxt: PADS x1", Play.Screen());
        Assert.True(combo.barValue > 99);
        Assert.Equal(9.25f, attackingEnemy.hitAreaSpeed);
        // Only a pad of type 2 reverses the cursor; any other type leaves its direction as it was.
        Assert.Equal(type == 2, direction != attackingEnemy.direction);
        // Five more hits make six pads in all, which completes one combo.
        for (int i = 0; i < 5; i++) HitPad();
        var screen = Do("wait 0.1");
        Assert.Contains("combotxt: COMBO! x1", screen);
        Assert.Contains("praisetxt: GOOD!", screen);
        Assert.Equal(45, Angle("allPads"), 3);
        Assert.All(Enumerable.Range(1, 6), i => Assert.True(Get("pad" + i).active));
    }

    [Fact]
    public void AFullComboDealsItsDamageAndTheHealthDrainsAt500ASecond()
    {
        Fight("X", "wait 1.5");
        for (int i = 0; i < 6; i++) HitPad();
        for (int i = 0; i < 600 && !Get("damageDealt").active; i++) Host.Frame();
        var screen = Play.Screen();
        // One combo gives 54 and six pads at 3 each give 18, so the total is 72.
        Assert.Contains("finalCombotxt: COMBO...54", screen);
        Assert.Contains("finalPadstxt: PADS...18", screen);
        Assert.Contains("totaltxt: TOTAL...72", screen);
        Host.Frame();
        // The health drains at 500 a second, so one frame at 60 takes 500/60, about 8.33, from
        // 3000.
        Assert.Equal(3000 - 500 / 60f, cindy.health, 2);
        // One second drains up to 500, which is more than the 72 owed, so the health settles at
        // 3000 - 72 = 2928.
        Assert.Contains("bossHealth: 2928", Do("wait 1"));
    }

    [Fact]
    public void WithoutAFullComboTheAttackMissesAndTheBossAttacks()
    {
        Fight("X", "wait 1.5");
        for (int i = 0; i < 5; i++) HitPad();
        // Group 1 captures the ready label and group 2 its angle text, so the trigger line can be
        // matched to the same angle.
        var ready = Regex.Match(Do("wait 12"), @"(ready\d) (-?\d+°/1\.0)");
        Assert.True(ready.Success);
        while (Play.Screen().Contains(ready.Groups[1].Value + " ")) Host.Frame();
        Assert.Contains("trigger " + ready.Groups[2].Value, Play.Screen());
        // The missed attack leaves the boss untouched and the turn passes to the boss's slash
        // attack.
        Assert.Equal(3000, cindy.health);
        Assert.True(Get("slashAttack").active);
        Assert.Equal(2, cindy.turn);
    }

    [Fact]
    public void DamageIs54AComboPlus3APadBelowFourCombosAnd1APadFromFourOn()
    {
        // calculateDamage is called directly, without playing any pads.
        Start("bossfight", "wait 0.1");
        var fight = Get("combo").GetComponent<combo>();
        combo.fullCombo = 3;
        combo.padcombo = 20;
        fight.calculateDamage();
        // 3 combos × 54 = 162, plus 20 pads × 3 = 60, gives 222.
        Assert.Equal(222, combo.finalDamage);
        Assert.Equal(3000 - 222, cindy.damageResult);
        combo.fullCombo = 4;
        combo.padcombo = 26;
        fight.calculateDamage();
        // From four combos a pad counts 1: 4 × 54 = 216, plus 26 = 242.
        Assert.Equal(242, combo.finalDamage);
        Host.Frame();
        // The pad count reaches its label only after a frame.
        Assert.Equal("PADS...26", Get("finalPadstxt").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void ATauntFollowsEachHitAndXHandsTheTurnToTheBoss()
    {
        Fight();
        Untouchable();
        Assert.Contains("dialoguetxt: Fascinating.", FullCombo());
        var screen = Do("X");
        Assert.DoesNotContain("dialoguetxt", screen);
        Assert.True(Get("slashAttack").active);
        // The 13-second wait covers the boss's attack, so the second full combo gets the next
        // taunt.
        Do("wait 13");
        Assert.Contains("dialoguetxt: Whenever any invader", FullCombo());
    }

    [Fact]
    public void TauntsWrapFrom9To5AndInPhaseTwoFrom17To12()
    {
        Fight();
        Untouchable();
        FullCombo();
        Do("X", "wait 13");
        // Setting dialogID to 8 reaches the end of the phase-one range without playing many turns.
        cindyDialogues.dialogID = 8;
        Assert.Contains("dialoguetxt: KEEP GOING!", FullCombo());
        Do("X", "wait 13");
        // 1550 less this hit's 72 is 1478, below the 1500 that the attack-order test shows is
        // enough for phase two.
        cindy.health = 1550;
        Assert.Contains("dialoguetxt: You really think you can defeat me?", FullCombo());
        Do("X", "wait 13");
        cindyDialogues.dialogID = 16;
        Assert.Contains("dialoguetxt: You're gonna regret this!", FullCombo());
    }

    [Fact]
    public void HealDealsThreeCardsAndAddsTheirSum()
    {
        Fight();
        // Starting from 10 keeps most three-card sums below the cap of 100.
        playerHealth.health = 10;
        var screen = Heal();
        var values = new[] { "txt1", "txt2", "txt3" }.Select(t => int.Parse(Get(t).GetComponent<TMPro.TMP_Text>().text)).ToArray();
        Assert.All(values, v => Assert.Contains(v, new[] { 5, 10, 20, 80 }));
        Assert.Equal(Math.Min(100, 10 + values.Sum()), playerHealth.health);
        Assert.Contains("playerHealth: " + playerHealth.health, screen);
        Assert.Equal(2, cindy.turn);
    }

    [Fact]
    public void HealTiersFollowTheRollAndTheHealthStaysAtMost100()
    {
        Fight();
        Untouchable();
        var heal = Get("healing").GetComponent<healing>();
        // Each tuple holds a roll, the card value it should give and the card's expected red
        // channel; the rolls sit on both sides of each tier edge.
        var tiers = new[] { (34, 5, 68), (35, 10, 129), (59, 10, 129), (60, 20, 144), (99, 20, 144), (100, 80, 224) };
        Do("DownArrow", "X", "wait 1.1");
        for (int i = 0; i < tiers.Length; i++)
        {
            // After three cards the deal is over, so the test waits out the boss's turn and opens
            // heal again for three more.
            if (i == 3) Do("wait 17", "DownArrow", "X", "wait 1.1");
            // The roll is set and a frame is stepped before X, so the next card is drawn with that
            // roll.
            heal.rngRarity = tiers[i].Item1;
            Host.Frame();
            Do("X");
            // i % 3 + 1 maps the six rolls onto cards 1, 2, 3, 1, 2, 3.
            var card = i % 3 + 1;
            Assert.Equal(tiers[i].Item2, new[] { heal.cardVal1, heal.cardVal2, heal.cardVal3 }[card - 1]);
            Assert.Equal(tiers[i].Item3, Get("card" + card).GetComponent<UnityEngine.UI.RawImage>().color.r);
        }
        Do("wait 2");
        Assert.Equal(100, playerHealth.health);
    }

    [Fact]
    public void TheBossAttacksInOrderThenAtRandomStepsUpItsSpeedsAndTurnsToPhaseTwo()
    {
        Fight();
        Untouchable();
        // These are the first five attacks, in the order the boss uses them.
        var arenas = new[] { "slashAttack", "knifeAttack", "knifeAttackShield", "knivesSpinningAttack", "knivesSpinningAttack2" };
        for (int turn = 0; turn < 5; turn++)
        {
            Heal();
            Assert.Equal(arenas[turn], arenas.Single(a => Get(a).active));
            // The 12.5 seconds cover the attack, after which the menu's prompt is back.
            Assert.Contains("keyInstruction: X - SELECT    UP/DOWN - NEXT OPTION", Do("wait 9", "wait 3.5"));
        }
        Assert.Equal(0.5f, slashAttacks.countdownValue, 3);
        Assert.Equal(0.75f, knife.speed);
        Assert.Equal(2, knifeAttacks.countOfKnives);
        Assert.Equal(6, Get("boss").GetComponent<cindy>().speedShieldAttack);
        Assert.Equal(9, knivesSpinning.rotationSpeed);
        Do("wait 2");
        Assert.DoesNotContain(arenas, a => Get(a).active);
        Heal();
        // From the sixth turn the attack is chosen at random, but exactly one arena still opens.
        Assert.Single(arenas, a => Get(a).active);
        Assert.False(cindy.phase2);
        // Dropping the health to 1500 and stepping one frame switches on phase two and its faster
        // values.
        cindy.health = 1500;
        Host.Frame();
        Assert.True(cindy.phase2);
        Assert.Equal(0.3f, slashAttacks.countdownValue);
        Assert.Equal(3, knifeAttacks.countOfKnives);
        Assert.Equal(14, knivesSpinning.rotationSpeed);
    }

    [Fact]
    public void ArrowsTurnTheSoulAndXTurnsItFaster()
    {
        Fight();
        Heal();
        var before = Angle("heart");
        Do("hold RightArrow 1");
        // One second of RightArrow turns the soul by +144.
        Assert.Equal(before + 144, Angle("heart"), 0.1);
        Do("hold LeftArrow X 1");
        // LeftArrow with X for one second moves it from +144 to -88.5, a change of -232.5.
        Assert.Equal(before - 88.5, Angle("heart"), 0.1);
    }

    [Fact]
    public void HazardsCostTheirDamageTheShieldStopsKnivesAndNoHealthIsDeath()
    {
        Fight();
        Untouchable();
        Heal();
        Do("wait 13");
        // The hitArea tag lets hazards hurt the soul again from the next turn on.
        foreach (var soul in Host.Objects.Where(o => o.name == "soul")) soul.tag = "hitArea";
        Heal();
        Assert.True(Get("knifeAttack").active);
        Do("wait 9");
        Assert.True(playerHealth.health < 100);
        // Every hit taken costs a multiple of 5, so the remaining health stays one.
        Assert.Equal(0, playerHealth.health % 5);
        Assert.Contains("playerHealth: " + playerHealth.health, Play.Screen());
        Do("wait 4");
        Heal();
        var health = playerHealth.health;
        var spawn = Get("spawn").transform;
        var shieldArena = Get("knifeAttackShield");
        var pivot = shieldArena.GetComponent<defense1>().controller.transform;
        Assert.True(shieldArena.active);
        for (int frame = 0; frame < 60 * 5; frame++)
        {
            // Wraps the angle difference into -180..180; for example spawn 10 and pivot 350 give
            // (-340 + 540) % 360 - 180 = 20, so RightArrow is pressed.
            var gap = ((spawn.rotation.z - pivot.rotation.z) % 360 + 540) % 360 - 180;
            // Within 2 degrees no key is pressed, so the shield does not swing back and forth
            // around its target.
            Host.Frame(gap > 2 ? new[] { KeyCode.RightArrow } : gap < -2 ? new[] { KeyCode.LeftArrow } : new KeyCode[0]);
        }
        Assert.Equal(health, playerHealth.health);
        Assert.True(Get("knifeShield1").GetComponent<knife2>().blocked.isPlaying);
        Do("wait 5");
        Assert.Equal("death", Host.scene);
    }

    [Fact]
    public void AHitThatTakesTheBossToZeroWins()
    {
        Fight();
        // 50 is less than the 72 one full combo deals, so a single hit ends the fight.
        cindy.health = 50;
        FullCombo();
        Assert.Equal("afterFight", Host.scene);
    }

    [Fact]
    public void PauseResumesOpensOptionsAndExitsToTheMenu()
    {
        // Escape opens the pause panel, and a second Escape closes it.
        Assert.Contains("main: [main]", Fight("Escape"));
        Assert.DoesNotContain("main: [main]", Do("wait 0.2", "Escape"));
        Assert.True(Get("selectAction").active);
        Do("wait 0.2", "Escape", "wait 0.2");
        // With the pause panel open again, X picks its first option and resumes the fight.
        var screen = Do("X", "wait 0.2");
        Assert.DoesNotContain("main: [main]", screen);
        Assert.DoesNotContain("keyInstruction: X - HIT", screen);
        screen = Do("Escape", "wait 0.2", "DownArrow", "X", "wait 0.2");
        Assert.Contains("audioText: Audio.........100 %", screen);
        Assert.Contains("audioText: Audio..........90 %", Do("LeftArrow"));
        Assert.Contains("fullscreenText: Fullscreen....NO", Do("DownArrow", "X"));
        // The option below fullscreen closes the options and returns to the pause panel.
        Assert.Contains("main: [main]", Do("DownArrow", "X", "wait 0.2"));
        // Two steps down from the top of the pause panel reach the exit, which loads the menu and
        // clears the paused flag.
        Do("DownArrow", "DownArrow", "X");
        Assert.Equal("menu", Host.scene);
        Assert.False(settings.paused);
    }
}
