/*
 * Drives the title menu and the story scenes through the shared Player helpers, checking screen
 * text, Host.scene and a few globals. TitleMenuTests covers the splash, the wrapping marker, the
 * panels, the options, the hidden key combination, the frame counter and the turning cross.
 * CutsceneTests walks each dialogue scene with X and one-second waits, checking speakers, lines,
 * art and the scene that follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleMenuTests : Player
{
    /// <summary>
    /// This wait follows each X that opens or closes a panel, before the next key is sent.
    /// </summary>
    const string Menu = "wait 0.2";

    [Fact]
    public void SplashGivesWayToTheMenuWhoseMarkerWrapsBothWays()
    {
        Assert.Contains("intro: [intro]", Start("menu"));
        // Escape skips the splash; the X that follows opens the option list with the marker on
        // play.
        Assert.DoesNotContain("intro:", Do("Escape", Menu));
        var screen = Do("X", Menu);
        Assert.Contains("opt1: > play <", screen);
        Assert.Contains("keyInstruction: X - SELECT    UP/DOWN - NEXT OPTION", screen);
        // Up from play wraps to quit, and down from quit wraps back to play.
        Assert.Contains("opt5: > quit <", Do("UpArrow"));
        Assert.Contains("opt1: > play <", Do("DownArrow"));
        Assert.Contains("opt2: > options <", Do("DownArrow"));
    }

    [Fact]
    public void SplashEndsByItselfAfterSevenSeconds()
    {
        // At 6.9 seconds the splash is still up, so X does not reach the list; at 7.05 seconds it
        // does.
        Assert.DoesNotContain("opt1:", Start("menu", "wait 6.9", "X"));
        Assert.Contains("opt1: > play <", Start("menu", "wait 7.05", "X"));
    }

    [Fact]
    public void HowToPlayAndCreditsOpenAndClose()
    {
        // Two steps down from play reach how to play; one more step down then reaches credits.
        Start("menu", "X", Menu, "X", Menu, "DownArrow", "DownArrow");
        Assert.Contains("hwtoPlay: [hwtoPlay]", Do("X", Menu));
        Assert.DoesNotContain("hwtoPlay", Do("X", Menu));
        Do("DownArrow");
        Assert.Contains("credits: [credits]", Do("X", Menu));
        var back = Do("X", Menu);
        Assert.DoesNotContain("credits: [", back);
        Assert.Contains("keyInstruction: X - SELECT", back);
    }

    [Fact]
    public void QuitSaysByeAndEndsTheProgram()
    {
        // Up from play wraps to quit, and X there sets Host.quit.
        Assert.Contains("keyInstruction: bye", Start("menu", "X", Menu, "X", Menu, "UpArrow", "X"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void HoldingBKAShowsTheHiddenPanel()
    {
        // B and K held without A do not show the panel; adding A does.
        Assert.DoesNotContain("istreg", Start("menu", "hold B K 0.5"));
        Assert.Contains("istreg: [istreg]", Do("hold B K A 0.1"));
    }

    [Fact]
    public void PlayBlacksOutAndLoadsTheIntroTwoSecondsLater()
    {
        // At 1.9 seconds the scene is still the menu, and at 2.0 it is the intro.
        Assert.Contains("blackscreen: [blackscreen]", Start("menu", "X", Menu, "X", Menu, "X", "wait 1.9"));
        Assert.Equal("menu", Host.scene);
        Do("wait 0.1");
        Assert.Equal("intro", Host.scene);
    }

    [Fact]
    public void OptionsStepTheVolumeKeepItToggleFullscreenAndClose()
    {
        var screen = Start("menu", "X", Menu, "X", Menu, "DownArrow", "X");
        Assert.Contains("audioText: Audio.........100 %", screen);
        Assert.Contains("fullscreenText: Fullscreen....YES", screen);
        // Each arrow press moves the volume by 10.
        Assert.Contains("audioText: Audio..........80 %", Do("LeftArrow", "LeftArrow"));
        Assert.Contains("audioText: Audio..........90 %", Do("RightArrow"));
        Assert.Contains("fullscreenText: Fullscreen....NO", Do("DownArrow", "X"));
        // After a short wait, X toggles fullscreen back.
        Assert.Contains("fullscreenText: Fullscreen....YES", Do("wait 0.1", "X"));
        Assert.DoesNotContain("audioText", Do("DownArrow", "X"));
        Assert.Contains("opt3: > how to play <", Do("DownArrow"));
        // Loading the menu again shows the 90 % set earlier, so the setting outlives the scene
        // load.
        Assert.Contains("audioText: Audio..........90 %", Start("menu", "X", Menu, "X", Menu, "DownArrow", "X"));
    }

    [Fact]
    public void VolumeStaysWithinZeroAndAHundred()
    {
        Start("menu", "X", Menu, "X", Menu, "DownArrow", "X");
        Assert.Contains("Audio.........100 %", Do("RightArrow"));
        // From 100, ten presses reach 0, and the extra presses hold it there.
        for (int i = 0; i < 12; i++) Do("LeftArrow");
        Assert.Contains("Audio...........0 %", Do("LeftArrow"));
        Assert.True(AudioListener.volume < 0.09f);
    }

    [Fact]
    public void F9ShowsAndHidesTheFrameRate()
    {
        Assert.Contains("FPS: 60", Start("menu", "F9", "wait 1"));
        Assert.DoesNotContain("FPS", Do("F9"));
    }

    [Fact]
    public void CrossTurnsOneWayOnAAndTheOtherOnD()
    {
        // A turns the cross by 100 degrees a second; D turns it the other way at the same rate, so
        // 2 seconds take it from 100 to -100.
        Assert.Contains("cross: [cross] 100°", Start("menu", "hold A 1"));
        Assert.Contains("cross: [cross] -100°", Do("hold D 2"));
    }
}

public class CutsceneTests : Player
{
    [Fact]
    public void IntroWalksItsThirtyNineLinesIntoBeforeFight()
    {
        // The first line appears at 5 seconds: it is absent at 4.95 and shown at 5.05.
        Assert.DoesNotContain("dialogue:", Start("intro", "wait 4.95"));
        var screen = Do("wait 0.1");
        Assert.Contains("name: CHASE", screen);
        Assert.Contains("dialogue: Ugh.. My head..", screen);
        Assert.Contains("art: [c1]", Do("wait 1"));
        screen = Do("X", "wait 1");
        Assert.Contains("dialogue: Where am I..", screen);
        Assert.Contains("art: [c2]", screen);
        Assert.Contains("name: MINDY", Do("X", "wait 1", "X", "wait 1"));
        for (int line = 5; line <= 39; line++) screen = Do("X", "wait 1");
        Assert.Contains("dialogue: Alright.", screen);
        Do("X", "wait 0.1");
        Assert.Equal("beforeFight", Host.scene);
    }

    [Fact]
    public void XInsideTheFiftyFrameCooldownIsIgnored()
    {
        // The second X comes 0.5 seconds, about 30 frames, after the first, inside the 50-frame
        // cooldown; the X 0.8 seconds later is accepted.
        Start("intro", "wait 5", "wait 0.5", "X", "wait 0.5");
        Assert.Contains("dialogue: Where am I..", Do("X"));
        Assert.Contains("dialogue: ..?", Do("wait 0.8", "X"));
    }

    [Fact]
    public void HoldingSpaceSkipsToTheFightAndLettingGoDrainsTheTimer()
    {
        // Releasing Space drains the skip timer, so two 1.5-second holds with a one-second gap do
        // not skip; extending the hold by 0.6 seconds does.
        Start("intro", "hold Space 1.5", "wait 1", "hold Space 1.5");
        Assert.Equal("intro", Host.scene);
        Do("hold Space 0.6");
        Assert.Equal("bossfight", Host.scene);
        Start("beforeFight", "hold Space 2.1");
        Assert.Equal("bossfight", Host.scene);
    }

    [Fact]
    public void BeforeFightWalksSeventeenLinesThenFightsFourSecondsLater()
    {
        var screen = Start("beforeFight", "wait 6");
        for (int line = 2; line <= 17; line++) screen = Do("X", "wait 1");
        Assert.Contains("dialogue: Deal.", screen);
        // At 3.8 seconds the bright overlay shows while the scene is still beforeFight; by 4.1
        // seconds the fight has loaded.
        Assert.Contains("bright: [bright]", Do("X", "wait 3.8"));
        Assert.Equal("beforeFight", Host.scene);
        Do("wait 0.3");
        Assert.Equal("bossfight", Host.scene);
    }

    [Fact]
    public void DeathPromptsAfterThreeSecondsAndRetriesFourSecondsAfterX()
    {
        // An X sent before the prompt appears at 3 seconds does not start the retry.
        Assert.DoesNotContain("instructions", Start("death", "X", "wait 2.8"));
        Assert.Contains("instructions: [instructions]", Do("wait 0.2"));
        Assert.Contains("bright: [bright]", Do("X", "wait 3.8"));
        Do("wait 0.3");
        Assert.Equal("bossfight", Host.scene);
    }

    [Fact]
    public void AfterFightShowsEveryLineThenTheEnding()
    {
        var lines = new[] { "THIS IS IT.", "I WAS HOLDING BACK", "NO SCENARIO", "ANY LAST WORDS", "WAAAAAITTTTT", "DON'T KILL HIM",
            "Mindy? WHAT THE HELL", "DEFENDING THIS LOSER", "SOOO SORRY", "I forgot to tell you", "You know him?", "I sent him to you",
            "He's a human", "So that's why he looks so weird to me..", "Never seen one before in this state.. ",
            "Now I'm more curious", "CINDY!", "Just me being myself.", "Anyway, come with me." };
        Assert.Contains("dialogue: YOU FOOL.", Start("afterFight", "wait 5"));
        foreach (var line in lines)
        {
            var screen = Do("X", "wait 1");
            // Each expected text only needs to appear within the one dialogue line.
            Assert.Contains(line, screen.Split('\n').Single(l => l.StartsWith("dialogue:")));
            if (line.StartsWith("Never")) Assert.Contains("mindyImage: [m5]", screen);
        }
        Do("X", "wait 0.1");
        Assert.Equal("ending", Host.scene);
    }

    [Fact]
    public void EndingWalksToTheEndCardThenTheMenu()
    {
        var screen = Start("ending", "wait 5");
        Assert.Contains("name: LUCIFER", screen);
        for (int line = 2; line <= 23; line++) screen = Do("X", "wait 1");
        Assert.Contains("name: HELLSPIN - THE END", screen);
        Do("X", "wait 0.1");
        Assert.Equal("menu", Host.scene);
    }
}
