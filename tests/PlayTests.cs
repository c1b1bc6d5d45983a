/*
 * Drives matches through Host one step at a time and checks the healers, pointers, squads and
 * towers by reading their fields after each step. Each test starts from Play.ToStart, which is
 * past the countdown, or from Play.ToMatch plus one frame. An input line is a frame count followed
 * by the buttons and axes held for those frames. Damage is sometimes applied directly, so a test
 * can set up hit points without a fight.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    [Fact]
    public void HealerWalksFacingHisWayAndDashesOnStamina()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player1");
        // Thirty frames of full right stick take the healer from x -22 to -14.5, which is 0.25 a
        // frame, and turn him to face +x.
        Host.Step("30 Horizontal1=1");
        Assert.Equal(-14.5f, healer.transform.position.x, 2);
        Assert.Equal(1f, healer.transform.forward.x, 2);

        // Holding Button4 dashes. Thirty frames of down stick cover 12.5 on z, where walking would
        // cover 7.5, and they drain stamina.
        Host.Step("30 Joystick1Button4 Vertical1=-1");
        Assert.Equal(-12.5f, healer.transform.position.z, 2);
        Assert.True(healer.StaminaPoint < 100);
        // The slider shows stamina as a fraction of 100, compared exactly.
        Assert.Equal(healer.StaminaPoint / 100f, healer.StaminaSlider.GetComponent<Slider>().value);
    }

    [Fact]
    public void DashLocksAtZeroStaminaUntilItPassesSixty()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player1");
        string dash = "1 Joystick1Button4 Vertical1=1";
        // Dash is held throughout, so at zero stamina the next frame moves only the walking step
        // of 0.25. That shows the dash is locked while stamina refills under the held button.
        Play.Until(dash, _ => healer.StaminaPoint <= 0);
        float z = healer.transform.position.z;
        Host.Step(dash);
        Assert.Equal(z + 0.25f, healer.transform.position.z, 3);

        // Once stamina passes 60, the held dash drains it again, so the lock has lifted.
        Play.Until(dash, _ => healer.StaminaPoint > 60);
        int stamina = healer.StaminaPoint;
        Host.Step("30 Joystick1Button4 Vertical1=1");
        Assert.True(healer.StaminaPoint < stamina);
    }

    [Fact]
    public void PointerMovesWhileHeldAndItsSquadWalksThereOnRelease()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player1");
        // Holding Button1 sends the stick to the right pointer instead of the healer. He stays at
        // (-22, 0, 0) while the pointer reaches z -18.
        Host.Step("20 Joystick1Button1 Vertical1=-1");
        Assert.Equal(new Vector3(-22, 0, 0), healer.transform.position);
        Assert.Equal(-18f, healer.PointerRightGroup.transform.position.z, 2);

        // After the release the squad gets 120 frames to walk there. Precision 0 only asks that z
        // round to -18.
        Host.Step("120");
        Assert.All(Play.Squad("Team1 right").WarriorScripts, warrior => Assert.Equal(-18f, warrior.transform.position.z, 0));
    }

    [Fact]
    public void PointerButtonsGoUpThenLeftThenRight()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player2");
        // With several pointer buttons held, the test expects only one pointer to follow the
        // stick, up ahead of left ahead of right, so each pointer ends at its own z.
        Host.Step("10 Joystick2Button1 Joystick2Button2 Joystick2Button3 Vertical2=1");
        Host.Step("10 Joystick2Button1 Joystick2Button2 Vertical2=1");
        Assert.Equal(13f, healer.PointerUpGroup.transform.position.z, 2);
        Assert.Equal(5f, healer.PointerLeftGroup.transform.position.z, 2);
        Assert.Equal(-8f, healer.PointerRightGroup.transform.position.z, 2);
    }

    [Fact]
    public void HealShowsTheZoneAndHealsAlliedWarriorsAndTowersNearTheHealer()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player1");
        Warrior warrior = Play.Squad("Team1 left").WarriorScripts[0];
        Tower tower = Play.TowerAt(-12, 0);
        // Warrior damage takes off 15 less than the amount asked (see the warrior damage test), so
        // 75 leaves 40 and a HitPoint above 40 proves a heal. Towers take the full amount, so 200
        // leaves 800.
        warrior.Damage(75);
        tower.Damage(200);
        Host.Step("30 Joystick1Button5");
        Assert.True(healer.HealZone.activeSelf);
        Assert.True(warrior.HitPoint > 40);

        // Walking to x -14.5 brings the healer within reach of the tower at x -12 for the second
        // cast.
        Host.Step("30 Horizontal1=1");
        Host.Step("30 Joystick1Button5");
        Assert.True(tower.HitPoint > 800);

        // One frame without Button5 hides the zone again.
        Host.Step("1");
        Assert.False(healer.HealZone.activeSelf);

        // The cast sweeps ahead of the healer, not toward where he stands in the world.
        Warrior ahead = Play.Squad("Team1 left").WarriorScripts[1];
        ahead.Damage(75);
        // Fifty-six frames at 0.25 take him to z -14. One frame of up stick then turns him back
        // toward the squad he left.
        Host.Step("56 Vertical1=-1");
        Host.Step("1 Vertical1=1");
        Host.Step("30 Joystick1Button5");
        Assert.True(ahead.HitPoint > 40);
    }

    [Fact]
    public void HealSpendsManaAndLocksWhenItRunsOutUntilPastSixty()
    {
        Play.ToStart();
        Wiseman healer = Play.Find<Wiseman>("Player1");
        // Heal is held until mana drops below zero, then for sixty more frames. The zone stays off
        // while mana refills, so an empty pool locks healing.
        Play.Until("1 Joystick1Button5", _ => healer.ManaPoint < 0);
        Host.Step("60 Joystick1Button5");
        Assert.False(healer.HealZone.activeSelf);
        Assert.True(healer.ManaPoint > 0);

        // Once mana is past 60, the next press shows the zone again.
        Play.Until("1 Joystick1Button5", _ => healer.ManaPoint > 60);
        Host.Step("1 Joystick1Button5");
        Assert.True(healer.HealZone.activeSelf);
    }

    [Fact]
    public void TowerInReachOfTheCastAloneHealsAtASteadyRate()
    {
        Play.ToStart();
        Tower tower = Play.TowerAt(-12, 0);
        // The tower takes the full 950 from 1000, so 50 remains, and first is what the first
        // thirty frames of casting restored.
        tower.Damage(950);
        Host.Step("30 Joystick1Button5");
        int first = tower.HitPoint - 50;
        Host.Step("30 Joystick1Button5");
        // The second thirty frames must restore the same amount within 1. For example, with h
        // healed per thirty frames, hit points go 50, then 50+h, then 50+2h.
        Assert.InRange(tower.HitPoint - 50 - first, first - 1, first + 1);
    }

    [Fact]
    public void HealerRevivesADeadWarriorOfHisTeamByTouch()
    {
        Play.ToStart();
        Warrior warrior = Play.Squad("Team1 left").WarriorScripts[1];
        // 1000 damage kills the warrior. Walking right for 12 frames, 3 units, brings the healer
        // into touch, and the revive restores the full 100.
        warrior.Damage(1000);
        Host.Step("12 Horizontal1=1");
        Assert.False(warrior.IsDeath);
        Assert.Equal(100, warrior.HitPoint);
    }

    [Theory]
    [InlineData("30 Horizontal2=-1")]
    [InlineData("30 Joystick2Button3 Horizontal2=-1")]
    public void AttackKnocksBackBlinksAndStunsTheOtherHealer(string victimHolds)
    {
        Play.ToStart();
        Wiseman victim = Play.Find<Wiseman>("Player2");
        // Both healers walk toward each other for 60 frames, Player1 covering 15 units. Player1
        // then attacks with Button0 until the victim's collider goes off.
        Host.Step("60 Horizontal1=1 Horizontal2=-1");
        Play.Until("1 Joystick1Button0 Horizontal1=1 Horizontal2=-1", _ => !victim.GetComponent<CapsuleCollider>().enabled);
        float x = victim.transform.position.x;
        Vector3 pointer = victim.PointerUpGroup.transform.position;

        // In both cases the victim pushes toward -x yet is thrown more than 3 toward +x. With
        // Button3 held, his up pointer still cannot move. The hidden mesh is the blink, and
        // isAttacked is the animator flag for the stun.
        Host.Step(victimHolds);
        Assert.True(victim.transform.position.x > x + 3);
        Assert.Equal(pointer, victim.PointerUpGroup.transform.position);
        Assert.False(victim.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Assert.True(victim.WisemanAnimator.Parameters["isAttacked"]);
    }

    [Fact]
    public void SquadsTakeAnEnemyTowerAndFightToTheDeath()
    {
        Play.ToStart();
        Tower tower = Play.TowerAt(12, 12);
        // Holding Button3 steers one of Player1's pointers, +x for 58 frames and +z for 8. It is
        // then released so a squad walks to the tower at (12, 12), and the ChangeFlower sound
        // marks the capture.
        Host.Step("58 Joystick1Button3 Horizontal1=1");
        Host.Step("8 Joystick1Button3 Vertical1=1");
        Play.Until("1", "sound: ChangeFlower");
        // A captured tower joins team 1 at the full 1000 and shows team 1's flower material.
        Assert.Equal(1, tower.TeamId);
        Assert.Equal(1000, tower.HitPoint);
        Assert.Equal("Flower1", tower.Flowers[9].GetComponent<MeshRenderer>().material.name);

        // Player2 sends a squad the same way, and the fight runs until the screen shows ': 2
        // living'. At that point exactly one warrior is dead, with hit points at or below zero.
        Host.Step("10 Joystick2Button3 Horizontal2=-1");
        Host.Step("8 Joystick2Button3 Vertical2=1");
        Play.Until("1", ": 2 living");
        Assert.True(Object.FindObjectsOfType<Warrior>().Single(warrior => warrior.IsDeath).HitPoint <= 0);
    }

    [Fact]
    public void TowerShowsFlowersByHitPointsAndChangesTeamAtZero()
    {
        Play.ToMatch();
        Host.Step("1");
        Tower tower = Play.TowerAt(12, 0);
        // 650 of 1000 leaves 350. The flowers are redrawn on the next frame, so one Step comes
        // before four active flowers are counted.
        tower.Damage(650);
        Host.Step("1");
        Assert.Equal(4, tower.Flowers.Count(flower => flower.activeSelf));

        // Reaching zero changes the team at once, with no frame in between, and refills the tower
        // to 1000.
        tower.Damage(350);
        Assert.Equal(1, tower.TeamId);
        Assert.Equal(1000, tower.HitPoint);
        Assert.All(tower.Flowers, flower => Assert.Equal("Flower1", flower.GetComponent<MeshRenderer>().material.name));
    }

    [Fact]
    public void DeadWarriorNeitherHitsNorCounts()
    {
        Play.ToMatch();
        Host.Step("1");
        // All of Team1 up is killed, then Team2 up is sent to (-17, 0, 8) for 600 frames. None of
        // them loses hit points, so dead warriors deal no damage.
        foreach (Warrior warrior in Play.Squad("Team1 up").WarriorScripts)
        {
            warrior.Damage(1000);
        }
        Play.Squad("Team2 up").DecidePoint(new Vector3(-17, 0, 8));
        Host.Step("600");
        Assert.All(Play.Squad("Team2 up").WarriorScripts, warrior => Assert.Equal(100, warrior.HitPoint));

        GameMaster master = Play.Find<GameMaster>("Master");
        // Each team starts with nine warriors, as the result test shows, so the count is 9 - 3 = 6
        // for team 1 and 9 for team 2.
        master.CountWarrior();
        Assert.Equal(6, master.WarriorNum1);
        Assert.Equal(9, master.WarriorNum2);
    }

    [Fact]
    public void MouseButtonsSendTheSquadsToTheGroundUnderThePointer()
    {
        Play.ToMatch();
        // Mouse0 at screen point (270, 140) directs Team1 up, and Mouse1 at (370, 140) directs
        // Team2 up. After 300 frames they stand near x -5 and z -10, the ground under those
        // points.
        Host.Step("1 Mouse0@270,140");
        Host.Step("1 Mouse1@370,140");
        Host.Step("300");
        Assert.All(Play.Squad("Team1 up").WarriorScripts, warrior => Assert.Equal(-5f, warrior.transform.position.x, 0));
        Assert.All(Play.Squad("Team2 up").WarriorScripts, warrior => Assert.Equal(-10f, warrior.transform.position.z, 0));
    }
}
