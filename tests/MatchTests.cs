/*
 * Checks a match's life cycle: a player falling ends it and leads back to the menu, pause stops
 * game time, sounds play by name, and LeftControl toggles the cursor. Menu is the exact status
 * line of the main menu, compared with the last printed line.
 */
using UnityEngine;
using Xunit;

public class MatchTests : Play
{
    const string Menu = "ui: menu_bg start_Btn controls_Btn settings_Btn | cam: main_cam | cursor: shown None";

    [Fact]
    public void MatchEndsWhenAPlayerFallsAndANewOneCanStart()
    {
        Match("naruto1", "sasuke1");
        stats1 sasuke = Player<stats1>(2);
        // Six shurikens use 90 of player 1's energy and bring Sasuke down to 10 health. A second
        // of charging then pays for the seventh, which fells him.
        for (int i = 0; i < 6; i++) Type("down L", "up L", "wait 2.1");
        Type("down S", "wait 1", "up S", "wait 0.1");
        Assert.Contains("play sasukeveryhurt", Type("down L", "up L", "wait 1.2"));
        Assert.True(sasuke.is_Dead);
        // A dead player no longer reacts to hits, and hp 0 stays shown until the menu returns.
        Assert.DoesNotContain("play sasukehit", Type("down Keypad4", "up Keypad4", "wait 0.5"));
        Assert.Contains("P2 sasuke1(Clone) hp 0 ", Last(Type("wait 2.5")));

        Assert.Equal(Menu, Last(Type("wait 1")));
        Assert.Contains("P2 naruto1(Clone) hp 100 ", Last(Match("sasuke1", "naruto1")));
    }

    [Fact]
    public void PauseStopsTimeASecondLaterResumeGoesOnExitReturnsToMenu()
    {
        Match("naruto1", "sasuke1");
        Transform p1 = Player<stats1>(1).transform;
        // The pause message appears at once, but player 1 keeps walking for about another second
        // before time stops; after that, a further second changes nothing.
        Assert.Contains("ui: HUD PauseMSg |", Type("click Pause_Game", "down D", "wait 0.5"));
        Assert.True(p1.position.x > -3);
        float x = p1.position.x;
        Type("wait 1");
        Assert.InRange(p1.position.x, x + 1, x + 2);
        x = p1.position.x;
        Type("wait 1");
        Assert.Equal(x, p1.position.x);

        Type("click Resume_Game", "wait 0.5", "up D");
        Assert.True(p1.position.x > x + 1);
        Assert.Equal(Menu, Last(Type("click Exit_Game", "wait 0.1")));
        Assert.Contains("P2 naruto1(Clone) hp 100 ", Last(Match("sasuke1", "naruto1")));
    }

    [Fact]
    public void SoundsPlayByNameAndAMissingOneIsLogged()
    {
        var audio = Object.FindObjectOfType<Audiomanager>();
        // Output captures what the call writes to the console, so the line logged for an unknown
        // sound can be compared.
        Assert.Equal("play chidori", Output(() => audio.Play("chidori")).Trim());
        Assert.Equal("kakashi not found", Output(() => audio.Play("kakashi")).Trim());
    }

    [Fact]
    public void LeftControlHidesAndShowsTheCursor()
    {
        Match("naruto1", "sasuke1");
        Assert.Contains("| cursor: hidden Locked |", Last(Type("down LeftControl", "up LeftControl", "wait 0.1")));
        Assert.Contains("| cursor: shown None |", Last(Type("down LeftControl", "up LeftControl", "wait 0.1")));
    }
}
