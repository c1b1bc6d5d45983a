/*
 * Checks the scene flow (title, description, match and result) and the match rules through the
 * text that Host.Step returns. That text opens with the scene name in brackets and lists shown
 * texts and played sounds as 'name: value' lines. Host.Start is called again to return to the
 * title between cases. Judgement and warrior damage are also checked by calling the components
 * directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TitleOpensDescriptionOrMatchWithTheDecideSound()
    {
        // From the title, pad 1's Button2 opens the description and pad 2's Button0 opens the
        // match. Both play the Decide sound on that frame.
        Host.Start();
        string screen = Host.Step("1 Joystick1Button2");
        Assert.StartsWith("[Description]", screen);
        Assert.Contains("sound: Decide", screen);

        Host.Start();
        screen = Host.Step("1 Joystick2Button0");
        Assert.StartsWith("[Main]", screen);
        Assert.Contains("sound: Decide", screen);
    }

    [Fact]
    public void DescriptionShowsOnlyItsPageAndGoesBackToTitle()
    {
        Host.Start();
        Host.Step("1 Joystick2Button2");
        // The page text appears one frame after entering, and only page 1 is shown.
        string screen = Host.Step("1");
        Assert.Contains("Page1: Page1", screen);
        Assert.DoesNotContain("Page2", screen);

        screen = Host.Step("1 Joystick1Button0");
        Assert.StartsWith("[Title]", screen);
        Assert.Contains("sound: Decide", screen);
    }

    [Fact]
    public void CountDownEnablesTheHealersAtZero()
    {
        Play.ToMatch();
        // The count shows 3 on the first frame and 2 sixty-one frames later, so each number lasts
        // about a second at 60 frames. The healers stay disabled until the count ends.
        Assert.Contains("CountDown: 3", Host.Step("1"));
        Assert.Contains("CountDown: 2", Host.Step("61"));
        Assert.False(Play.Find<Wiseman>("Player1").enabled);

        Play.Until("1", "CountDown: スタート");
        Assert.True(Play.Find<Wiseman>("Player1").enabled && Play.Find<Wiseman>("Player2").enabled);
        // Sixty-one frames after スタート the countdown text is gone.
        Assert.DoesNotContain("CountDown", Host.Step("61"));
    }

    [Fact]
    public void TimerWaitsForTheStartAndPlaysItsMusicToTheEnd()
    {
        Play.ToMatch();
        Assert.Contains("sound: BgmStart", Host.Step("1"));
        // The trailing \n makes only the bare Bgm sound match, not BgmStart or BgmFast.
        Assert.DoesNotContain("sound: Bgm\n", Host.Step("52"));
        Assert.Contains("sound: Bgm\n", Host.Step("2"));

        // The timer shows 90 when the countdown ends and only then starts counting. BgmFast comes
        // at 30, and BgmEnd comes with the end text at 0.
        Assert.Contains("Timer: 90", Play.Until("1", "CountDown: スタート"));
        Play.Until("1", "Timer: 89");
        Assert.Contains("sound: BgmFast", Play.Until("1", "Timer: 30"));
        string end = Play.Until("1", "sound: BgmEnd");
        Assert.Contains("Timer: 0", end);
        Assert.Contains("EndText: 終了", end);
    }

    [Fact]
    public void MatchEndStopsEveryoneAndShowsTheResultTwoSecondsLater()
    {
        Play.ToMatch();
        Host.Step("1");
        // Taking 500 from one team 2 tower leaves the tower counts equal at 3 to 3, so team 1 wins
        // on remaining tower hit points.
        Object.FindObjectsOfType<Tower>().First(t => t.TeamId == 2).Damage(500);

        string end = Play.Until("1", "EndText: 終了");
        Assert.False(Play.Find<Wiseman>("Player1").enabled || Play.Find<Wiseman>("Player2").enabled);
        Assert.All(Object.FindObjectsOfType<Warrior>(), warrior => Assert.True(warrior.IsEnd));
        // The result stays hidden for 118 frames after the end and appears within 2 more, about
        // two seconds at 60 frames.
        Assert.DoesNotContain("WarriorNumText1", Host.Step("118"));

        string result = Host.Step("2");
        Assert.Contains("WarriorNumText1: 9\nWarriorNumText2: 9\nTowerNumText1: 3\nTowerNumText2: 3\n", result);
        Assert.Contains("Player1Image: player1Win\nPlayer2Image: player2Lose\n", result);
    }

    [Fact]
    public void AnyButtonOnTheResultGoesBackToTitle()
    {
        Play.ToMatch();
        Play.Until("1", "WarriorNumText1");
        // A frame with no button keeps the result up, and any pad button returns to the title.
        Assert.StartsWith("[Main]", Host.Step("1"));
        Assert.StartsWith("[Title]", Host.Step("1 Joystick2Button3"));
    }

    [Theory]
    [InlineData(3, 2, 0, 0, 1)]
    [InlineData(2, 3, 0, 0, 2)]
    [InlineData(2, 2, 900, 800, 1)]
    [InlineData(2, 2, 800, 900, 2)]
    [InlineData(2, 2, 900, 900, 0)]
    public void JudgementGoesByTowersThenTowerHitPoints(int towers1, int towers2, int hitPoints1, int hitPoints2, int winner)
    {
        // A bare GameMaster is enough for Judgement. More towers win, equal towers go to more
        // remaining tower hit points, and a full tie returns 0. For example, 2, 2, 900, 800 gives
        // 1.
        GameMaster master = new GameObject("GameMaster").AddComponent<GameMaster>();
        master.TowerNum1 = towers1;
        master.TowerNum2 = towers2;
        master.TowerRestHP1 = hitPoints1;
        master.TowerRestHP2 = hitPoints2;
        Assert.Equal(winner, master.Judgement());
    }

    [Fact]
    public void WarriorTakesDamageLessDefAtLeastOneAndDiesUntilRespawn()
    {
        Play.ToMatch();
        Host.Step("1");
        Warrior warrior = Object.FindObjectsOfType<Warrior>()[0];
        // From 100, 40 damage removes 25, so 15 is taken off each hit. A hit of 5 would remove
        // nothing but still removes 1.
        warrior.Damage(40);
        Assert.Equal(75, warrior.HitPoint);
        warrior.Damage(5);
        Assert.Equal(74, warrior.HitPoint);

        // 100 more is past the 74 left, so the warrior dies, and Respawn brings him back at 100.
        warrior.Damage(100);
        Assert.True(warrior.IsDeath);
        warrior.Respawn();
        Assert.False(warrior.IsDeath);
        Assert.Equal(100, warrior.HitPoint);
    }
}
