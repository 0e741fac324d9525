using UnityEngine;
using Xunit;

public class FightTests : Play
{
    [Fact]
    public void WalkAndJumpAgain()
    {
        Match("naruto1", "sasuke1");
        Transform p1 = Player<stats1>(1).transform;
        Type("down D", "wait 1", "up D", "wait 0.1");
        // Player 1 starts at x = -4, so one second of walking right at about 3 units a second ends
        // near -1, and half a second back left ends near -2.5.
        Assert.InRange(p1.position.x, -1.2f, -0.8f);
        Type("down A", "wait 0.5", "up A", "wait 0.1");
        Assert.InRange(p1.position.x, -2.7f, -2.3f);
        // Jumping twice checks that landing allows another jump: 0.4 s after W the body is above
        // 0.5, and a further second brings it back to y = 0 within two decimals.
        for (int i = 0; i < 2; i++)
        {
            Assert.Contains("play narutojump", Type("down W", "wait 0.1", "up W", "wait 0.3"));
            Assert.True(p1.position.y > 0.5f);
            Type("wait 1");
            Assert.Equal(0, p1.position.y, 2);
        }
    }

    [Fact]
    public void ComboHitsThreeTimesInReachAndKnocksBack()
    {
        Match("naruto1", "sasuke1");
        stats1 enemy = Player<stats1>(2);
        // The enemy starts out of reach, so this first combo leaves its health at 100.
        Type(Combo);
        Assert.Equal(100, enemy.health);

        // Walking right for 2.5 s brings player 1 into reach.
        Type("wait 1", "down D", "wait 2.5", "up D", "wait 0.1");
        Type("down W", "wait 0.1", "up W", "wait 1.5"); // the ground leaves and comes back: the enemy stays in reach
        string output = Type(Combo);

        // Each of the three hits costs 2 health, taking it from 100 to 98, 96 and then 94, while
        // player 1 keeps 100 health and 100 energy and gains 3 special points.
        Assert.Contains("P2 sasuke1(Clone) hp 98 ", output);
        Assert.Contains("P2 sasuke1(Clone) hp 96 ", output);
        Assert.Contains("P1 naruto1(Clone) hp 100 en 100 sp 3 ", output);
        Assert.Contains("play narutohit", output);
        Assert.Equal(94, enemy.health);
        Type("wait 0.5");
        // Half a second after the last hit, the knockback has pushed the enemy past x = 4.5.
        Assert.True(enemy.transform.position.x > 4.5f);
    }

    [Fact]
    public void ShieldStopsHitsUntilReleasedOrFourSecondsThenCoolsDown()
    {
        Match("naruto1", "sasuke1");
        GameObject shield = Player<Movesets>(1).Shield;
        // Player 1 walks into reach and raises the shield with K, then player 2 attacks with
        // Keypad4; health staying at 100 shows the hit was stopped.
        Type("down D", "wait 2.5", "up D", "wait 0.1", "down K", "wait 0.1", "down Keypad4", "up Keypad4", "wait 0.3");
        Assert.True(shield.activeSelf);
        Assert.Equal(100, Player<stats1>(1).health);
        Type("up K", "wait 0.1");
        Assert.False(shield.activeSelf);

        // Holding K for 4.1 s drops the shield on its own, and pressing K again at once does
        // nothing; only after a 3 s cooldown does K raise it again.
        Type("down K", "wait 4.1");
        Assert.False(shield.activeSelf);
        Type("up K", "down K", "wait 0.1");
        Assert.False(shield.activeSelf);
        Type("up K", "wait 3", "down K", "wait 0.1");
        Assert.True(shield.activeSelf);
    }

    [Fact]
    public void ChargeFillsEnergyTenASecondUpToFull()
    {
        Match("naruto1", "sasuke1");
        stats1 p1 = Player<stats1>(1);
        // The shuriken costs 15, so charging with S starts from 85. One second at ten a second
        // gives 95, hence the 94 to 96 range, and another second stops at 100 rather than 105.
        Type("down L", "up L", "wait 0.5");
        Assert.Contains("play narutocharge", Type("down S", "wait 1"));
        Assert.InRange(p1.Energy, 94, 96);
        Type("wait 1");
        Assert.Equal(100, p1.Energy);
    }

    [Fact]
    public void SubstitutionNeedsTwentyFiveEnergyAndMovesToThePoint()
    {
        Match("naruto1", "sasuke1");
        stats1 p1 = Player<stats1>(1);
        Type("down A", "wait 0.1", "up A", "wait 0.1");
        // The short step left fixes where Sub_point1 lies; it is read before the substitution
        // moves the player there.
        Vector3 point = p1.Sub_point1.position;
        // Q costs 25 of the 100 energy. At 0.4 s the player has not yet reached the point, and by
        // 0.6 s it has.
        Type("down Q", "up Q", "wait 0.4");
        Assert.Equal(75, p1.Energy);
        Assert.NotEqual(point.x, p1.transform.position.x, 2);
        Type("wait 0.2");
        Assert.Equal(point.x, p1.transform.position.x, 2);

        // With 20 energy, below the 25 needed, Q leaves the player where it stood.
        p1.Energy = 20;
        point = p1.transform.position;
        Type("down Q", "up Q", "wait 0.6");
        Assert.Equal(point.x, p1.transform.position.x, 2);
    }

    [Fact]
    public void NarutoThrowsAShurikenAndSasukeAFireball()
    {
        Match("naruto1", "sasuke1");
        // The shuriken thrown with L costs player 1 15 energy and takes 15 health from player 2.
        Assert.Contains("play narutoSK", Type("down L", "up L", "wait 2"));
        Assert.Equal(85, Player<stats1>(1).Energy);
        Assert.Equal(85, Player<stats1>(2).health);

        // Player 2 first turns left to face player 1. The fireball then takes 10 health, pushes
        // player 1 past x = -4.5, and no fireball object is left afterwards.
        Type("down LeftArrow", "wait 0.1", "up LeftArrow", "wait 0.1");
        Assert.Contains("play fbjutsu", Type("down Keypad6", "up Keypad6", "wait 1"));
        Assert.Equal(90, Player<stats1>(1).health);
        Assert.True(Player<stats1>(1).transform.position.x < -4.5f);
        Assert.Null(GameObject.Find("fireball(Clone)"));
    }

    [Fact]
    public void UltimatesCatchTheEnemyAndAMissFreesThePlayer()
    {
        // Sasuke is player 1 here, so Naruto's ultimate is on player 2's Keypad8. With the enemy
        // out of reach it costs 70 of 100 energy, leaves Naruto free to move and keeps the clone
        // hidden.
        Match("sasuke1", "naruto1");
        stats1 sasuke = Player<stats1>(1), naruto = Player<stats1>(2);
        Type("down Keypad8", "up Keypad8", "wait 1.5");
        Assert.Equal(30, naruto.Energy);
        Assert.False(naruto.movement.cutscene_movement_check);
        Assert.False(naruto.GetComponent<Movesets>().clone.activeSelf);
        // Charging for 4.1 s at ten a second brings Naruto from 30 back up to about 71 energy.
        Type("down DownArrow", "wait 4.1", "up DownArrow");

        Type("down D", "wait 1.5", "up D", "wait 0.1");
        string output = Type("down I", "up I", "wait 1", "wait 1.5");
        Assert.Contains("play chidori", output);
        Assert.Contains("| cam: cam |", output);
        Assert.Contains("| cam: main_cam |", Last(output));
        Assert.Equal(30, sasuke.Energy);
        Assert.Equal(70, naruto.health);
        Assert.False(sasuke.movement.cutscene_movement_check);

        // Naruto turns right to face Sasuke before the massive rasengan, which also uses the
        // cutscene camera and takes 30 health.
        Type("down RightArrow", "wait 0.1", "up RightArrow", "wait 0.1");
        output = Type("down Keypad8", "up Keypad8", "wait 1", "wait 1.5");
        Assert.Contains("play massiverasengan", output);
        Assert.Contains("| cam: cam |", output);
        Assert.Equal(70, sasuke.health);
        Assert.False(naruto.movement.cutscene_movement_check);
    }

    [Fact]
    public void SpecialUltimatesAtNinePoints()
    {
        Match("naruto1", "sasuke1");
        stats1 naruto = Player<stats1>(1), sasuke = Player<stats1>(2);
        // Each combo gives 3 special points, so three combos reach the 9 that E needs. The short
        // step right between combos keeps the knocked-back enemy in reach.
        Type("down D", "wait 2.5", "up D", "wait 0.1");
        for (int i = 0; i < 3; i++)
        {
            Type(Combo);
            Type("wait 0.8", "down D", "wait 0.25", "up D", "wait 0.1");
        }
        Assert.Equal(9, naruto.Special_count);
        string output = Type("down E", "wait 0.1", "up E", "wait 2.5");
        Assert.Contains("play narutoclone", output);
        // Three combos of three 2-point hits take 18 health, so the clone special accounts for the
        // last 15, down to 67.
        Assert.Equal(67, sasuke.health);

        sasuke.Special_count = 9;
        // Sasuke's points are set directly. After he turns left, Keypad9 launches a fireball whose
        // leftward speed is sampled at 0.4, 0.9 and 1.9 s and must grow each time.
        Type("wait 0.1", "down LeftArrow", "wait 0.1", "up LeftArrow", "wait 0.1", "down Keypad9", "up Keypad9");
        float[] speeds = new float[3];
        string[] waits = { "wait 0.4", "wait 0.5", "wait 1" };
        for (int i = 0; i < 3; i++)
        {
            Type(waits[i]);
            speeds[i] = -GameObject.Find("fireball(Clone)").GetComponent<Rigidbody2D>().velocity.x;
        }
        Assert.True(speeds[0] > 0 && speeds[1] > speeds[0] && speeds[2] > speeds[1]);
        // Once the fireball lands, Naruto drops from 100 to 70.
        Type("wait 1");
        Assert.Equal(70, naruto.health);
    }

    [Fact]
    public void HudShowsHealthEnergyAndPointsThatFall()
    {
        Match("naruto1", "sasuke1");
        // Player 1 throws a shuriken, leaving 85 energy, then walks into reach. P2's HUD reads 79:
        // 100, less 15 for the shuriken, less three 2-point hits.
        Type("down L", "up L", "wait 2", "down D", "wait 2.5", "up D", "wait 0.1");
        string status = Last(Type(Combo));
        Assert.Contains("P1 naruto1(Clone) hp 100 en 85 sp 3 at (3.50, 0.00) hud 100/85/3 |", status);
        Assert.EndsWith("hud 79/100/0", status);
        // Points stay at 3 until 2.7 s after the combo, are 2 at 2.9 s and still at 4.7 s, and are
        // 1 at 5.0 s.
        Assert.Contains("hud 100/85/3 |", Last(Type("wait 2.7")));
        Assert.Contains("hud 100/85/2 |", Last(Type("wait 0.2")));
        Assert.Contains("hud 100/85/2 |", Last(Type("wait 1.8")));
        Assert.Contains("hud 100/85/1 |", Last(Type("wait 0.3")));
    }

    [Fact]
    public void PlayerTwoFightsWithArrowsAndKeypad()
    {
        Match("naruto1", "sasuke1");
        stats1 p1 = Player<stats1>(1), p2 = Player<stats1>(2);
        // Player 2 starts at x = 4, and 2.5 s of LeftArrow walks it to about -3.5, next to player
        // 1.
        Type("down LeftArrow", "wait 2.5", "up LeftArrow", "wait 0.1");
        Assert.InRange(p2.transform.position.x, -3.7f, -3.3f);
        // Three Keypad4 presses make player 2's combo: player 1 goes from 100 to 94 and player 2
        // gains 3 points.
        Type("down Keypad4", "up Keypad4", "wait 0.15", "down Keypad4", "up Keypad4", "wait 0.15", "down Keypad4", "up Keypad4", "wait 1.2");
        Assert.Equal(94, p1.health);
        Assert.Equal(3, p2.Special_count);

        // Keypad7 is the substitution: it costs 25 energy and ends near x = -1.5.
        Type("down Keypad7", "up Keypad7", "wait 0.6");
        Assert.Equal(75, p2.Energy);
        Assert.InRange(p2.transform.position.x, -1.7f, -1.3f);
        Type("down DownArrow", "wait 1", "up DownArrow", "wait 0.1");
        Assert.InRange(p2.Energy, 84, 86);

        // With the enemy out of reach, Keypad8 costs 70 (about 85 down to 15) and deals no damage.
        Type("down Keypad8", "up Keypad8", "wait 1.5");
        Assert.InRange(p2.Energy, 14, 16);
        Assert.Equal(94, p1.health);
        Type("down Keypad5", "wait 0.1");
        Assert.True(p2.GetComponent<Movesets>().Shield.activeSelf);
        Assert.Contains("play sasukejump", Type("up Keypad5", "wait 0.1", "down UpArrow", "wait 0.1", "up UpArrow", "wait 1"));
    }
}
