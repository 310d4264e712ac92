// Plays the engine's part: builds the scene and runs a round's frames.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Program;

// Three players are built in creation order: ana (the local player), bob and cy.
var players = LoadScene();
// Each Update while vulnerable adds this value to the survival time of every player not yet hit,
// as the tests check.
Time.deltaTime = 1.5f;
// This hit lands before vulnerable is set, so cy stays alive, as the first test expects for such a
// hit.
players[2].GotHit(false, true);
LaserMinigame.vulnerable = true;
SendToAll("Update");
players[1].GotHit(false, true);
// Bob was hit before this frame, so by the rule above ana and cy reach 3 while bob stays at 1.5.
SendToAll("Update");
players[0].GotHit(false, true);
SendToAll("Update");
// Holding Tab makes the UI show the leaderboard on the next Update.
Input.keyDown = KeyCode.Tab;
SendToAll("Update");
// Prints the difficulty, round and sequence texts, then one row per player.
Debug.Log(string.Join("\n", LeaderboardLines()));
// Losing focus clears the static tab flag, and the tests show that a local hit is then no longer
// calculated client-side.
SendToAll("OnApplicationFocus", false);
players[1].Reset();
Debug.Log("bob reset, hit: " + players[1].hitted_sync);

public partial class Program
{
    /// <summary>
    /// Empties the shared static scene and then builds everything the minigame needs: two
    /// sequences, a UI whose private fields are set by reflection, and three players. Start is sent
    /// once everything exists, and the LaserHitted components are returned in scene order.
    /// </summary>
    public static LaserHitted[] LoadScene()
    {
        // FindObjectsOfType returns an array snapshot, so removing objects during this loop is
        // fine, and every caller starts from an empty scene.
        System.Array.ForEach(Object.FindObjectsOfType<Transform>(), loaded => Object.Destroy(loaded.gameObject));
        var laserMinigame = new GameObject("LaserMinigame").AddComponent<LaserMinigame>();
        laserMinigame.LaserMinigameSquences.Add(new LaserMinigameSequence { difficulty = 3 });
        laserMinigame.LaserMinigameSquences.Add(new LaserMinigameSequence { name = "Zigzag", creator = "bob", difficulty = 2 });
        // Index 1 selects the Zigzag sequence, which gives the tests' "DIFFICULTY 2/3", "ROUND
        // 1/2" and "Sequence Zigzag made by bob".
        laserMinigame.selectedSequence = 1;
        laserMinigame.currentNumberOfPlayedSequence = 1;
        laserMinigame.totalNumberOfSequences = 2;
        var ui = new GameObject("Canvas").AddComponent<LaserJumpingUIHandler>();
        ui.leaderboard = new GameObject("Leaderboard");
        var row = ui.leaderboardRowPrefab = new GameObject("Row");
        // Rows copied from this prefab need both a Text and the row component, because setData
        // writes into the Text.
        row.AddComponent<Text>();
        row.AddComponent<LaserMinigameLeaderboardRow>();
        // Sets the named private field, or, when no value is given, a Text on a new GameObject
        // named after the field; the field must exist on the handler.
        void Fill(string field, object value = null) => typeof(LaserJumpingUIHandler).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(ui, value ?? new GameObject(field).AddComponent<Text>());
        Fill("leaderboardRowParent", ui.leaderboard.transform);
        Fill("laserMinigame", laserMinigame);
        Fill("sequenceDifficulty");
        Fill("sequenceRound");
        Fill("sequenceInfo");
        // The checker sits on the canvas so that SendToAll reaches its OnApplicationFocus.
        ui.gameObject.AddComponent<ChromeTabActiveChecker>();
        foreach (var playerName in new[] { "ana", "bob", "cy" })
        {
            var player = new GameObject(playerName);
            player.AddComponent<CharacterController>();
            player.AddComponent<PlayerMovementNoCamera>();
            player.AddComponent<AudioSource>();
            player.AddComponent<LobbyClient>().playerName = playerName;
            // The Animator sits on a child so that GetComponentInChildren has to follow the parent
            // link to find it.
            new GameObject("Model").AddComponent<Animator>().transform.parent = player.transform;
            player.AddComponent<LaserHitted>().isLocalPlayer = playerName == "ana";
        }
        SendToAll("Start");
        return Object.FindObjectsOfType<LaserHitted>();
    }

    /// <summary>
    /// Calls the named method, public or not, on every component of every object, passing value as
    /// its only argument or no argument when value is null.
    /// </summary>
    public static void SendToAll(string methodName, object value = null) =>
        System.Array.ForEach(Object.FindObjectsOfType<Transform>(), loaded => loaded.gameObject.SendMessage(methodName, value));

    /// <summary>
    /// Texts are gathered in scene order, and the prefab row's Text is skipped because its text is
    /// never set.
    /// </summary>
    public static string[] LeaderboardLines() => Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != null).ToArray();
}
