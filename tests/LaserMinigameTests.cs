/*
 * Tests the minigame through Program's helpers: hits and revival, survival time, and the
 * leaderboard. Static flags are reset before the scene is rebuilt, because xUnit creates a new
 * instance for each test while static state persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LaserMinigameTests
{
    private readonly LaserHitted[] players;

    public LaserMinigameTests()
    {
        LaserMinigame.vulnerable = false;
        ChromeTabActiveChecker.tabIsActive = true;
        players = Program.LoadScene();
    }

    [Fact]
    public void HitKillsWhileVulnerableResetRevivesAndLostFocusMovesHitCheck()
    {
        // A hit before vulnerable is set leaves the player alive.
        players[0].GotHit(false, true);
        Assert.False(players[0].hitted_sync);
        LaserMinigame.vulnerable = true;
        // Covers ana, the local player, and bob, who is not local.
        foreach (var player in players[..2])
        {
            var animator = player.GetComponentInChildren<Animator>();
            var movement = player.GetComponent<PlayerMovementNoCamera>();
            player.GotHit(false, true);
            Assert.True(player.hitted_sync && !movement.enabled && player.GetComponent<AudioSource>().isPlaying);
            Assert.True(animator.applyRootMotion && animator.stateName == "Flying Back Death");
            // Moves the player away so the test can see Reset return it to the spawn position
            // recorded at Start, where x is 0.
            player.transform.position = new Vector3 { x = 9 };
            player.Reset();
            Assert.True(movement.enabled && !player.hitted_sync && player.transform.position.x == 0 && animator.stateName == "IdleRun");
        }
        // After focus is lost, a hit on ana still counts but is not calculated client-side.
        Program.SendToAll("OnApplicationFocus", false);
        players[0].GotHit(false, true);
        Assert.True(players[0].hitted_sync && !players[0].clientSideCalculation);
    }

    [Fact]
    public void SurvivalTimeCountsWhileVulnerableUntilHit()
    {
        Time.deltaTime = 0.5f;
        // This first Update runs before vulnerable is set and adds nothing; bob is then hit before
        // the second Update, so only ana and cy gain 0.5.
        Program.SendToAll("Update");
        LaserMinigame.vulnerable = true;
        players[1].GotHit(false, true);
        Program.SendToAll("Update");
        Assert.Equal(new[] { 0.5f, 0, 0.5f }, players.Select(p => p.timeSurvived));
    }

    [Fact]
    public void LeaderboardRanksPlayersWhileTabHeldOrForced()
    {
        var ui = LaserJumpingUIHandler.instance;
        // A LobbyClient without LaserHitted still leaves exactly three rows on the leaderboard.
        new GameObject("no LaserHitted").AddComponent<LobbyClient>();
        players[1].timeSurvived = 2;
        players[2].timeSurvived = 5;
        Input.keyDown = KeyCode.Tab;
        Program.SendToAll("Update");
        Program.SendToAll("Update");
        // The three filled texts come first, then the rows sorted by time, longest first.
        Assert.Equal(new[] { "DIFFICULTY 2/3", "ROUND 1/2", "Sequence Zigzag made by bob", "1. cy 5.00s", "2. bob 2.00s", "3. ana 0.00s" },
            Program.LeaderboardLines());
        Input.keyDown = null;
        Input.keyUp = KeyCode.Tab;
        Program.SendToAll("Update");
        Assert.False(ui.leaderboard.activeSelf);
        // forceRender shows the leaderboard on the next Update even though Tab is no longer held.
        ui.forceRender();
        Program.SendToAll("Update");
        Assert.True(ui.leaderboard.activeSelf);
    }
}
