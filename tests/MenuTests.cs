/*
 * Clicks through the menu and character select and checks the ui part of the status line.
 * BothPicksStartTheMatch shows that Done_selecting moves on only after a pick, first for P1 and
 * then for P2. The match then starts with P1 at x = -4 and P2 at x = 4, both at full health and
 * energy.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ControlsComeAndGoAndStartOpensCharacterSelect()
    {
        Assert.StartsWith("ui: menu_bg Controls |", Last(Type("click Controls")));
        Assert.StartsWith("ui: menu_bg start_Btn controls_Btn settings_Btn |", Last(Type("click back_From_controls_Btn")));
        Assert.StartsWith("ui: CharacterSelect P1_label |", Last(Type("click PlayerSelect")));
    }

    [Fact]
    public void BothPicksStartTheMatch()
    {
        Assert.StartsWith("ui: CharacterSelect P1_label |", Last(Type("click PlayerSelect", "click P1_Done_selecting")));
        // The indicator click moves the indicator onto the clicked portrait, as the position check
        // confirms.
        Type("click character_indicator naruto1_portrait", "click Char_Select naruto1");
        Assert.Equal(GameObject.Find("naruto1_portrait").transform.position, GameObject.Find("indicator").transform.position);
        Assert.StartsWith("ui: CharacterSelect P2_label |", Last(Type("click P1_Done_selecting", "click P2_Done_selecting")));

        string status = Last(Type("click Char_Select sasuke1", "click P2_Done_selecting", "wait 0.02"));

        Assert.StartsWith("ui: HUD | cam: main_cam | cursor: shown None | P1 naruto1(Clone) hp 100 en 100 sp 0 at (-4.00, 0.00)", status);
        Assert.Contains("| P2 sasuke1(Clone) hp 100 en 100 sp 0 at (4.00, 0.00)", status);
        Assert.True(Player<stats1>(1).player_indicator1.activeSelf);
        Assert.True(Player<stats1>(2).player_indicator2.activeSelf);
    }
}
