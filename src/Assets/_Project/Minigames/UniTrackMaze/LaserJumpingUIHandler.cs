/*
 * Shows the laser minigame scoreboard while Tab is held, or continuously once forceRender turns it
 * on. On each frame the board is visible, it reads the selected sequence from the referenced
 * LaserMinigame for the header texts. It then destroys every existing row and rebuilds one row per
 * connected player, ranked by survival time. Start sets the static instance for access from
 * elsewhere.
 */
using System;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Random = UnityEngine.Random;

public class LaserJumpingUIHandler : MonoBehaviour
{
    public static LaserJumpingUIHandler instance;
    [SerializeField] public GameObject leaderboard;
    [SerializeField] public GameObject leaderboardRowPrefab;
    [SerializeField] private Transform leaderboardRowParent;
    [SerializeField] private Text sequenceDifficulty, sequenceRound, sequenceInfo;
    [SerializeField] private LaserMinigame laserMinigame;

    private Boolean render;

    private void Start()
    {
        instance = this;
        leaderboard.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            leaderboard.SetActive(true);
        }

        if (Input.GetKeyUp(KeyCode.Tab))
        {
            leaderboard.SetActive(false);
        }

        // A forced render overrides releasing Tab, because this reopens the board in the same
        // frame.
        if (render)
        {
            leaderboard.SetActive(true);
        }

        if (leaderboard.activeSelf)
        {
            renderLeaderboard();
        }
    }

    public void forceRender(bool r = true)
    {
        render = r;
        leaderboard.SetActive(r);
    }

    private void renderLeaderboard()
    {
        var s = laserMinigame.LaserMinigameSquences[laserMinigame.selectedSequence];
        var difficulty = s.difficulty;
        // The header shows the selected sequence's difficulty against the highest one, so a
        // difficulty of 3 with a maximum of 5 gives "DIFFICULTY 3/5".
        var maxDifficulty = laserMinigame.LaserMinigameSquences.Select((seq) => seq.difficulty).Max();
        sequenceDifficulty.text = string.Format("DIFFICULTY {0}/{1}", difficulty, maxDifficulty);
        sequenceRound.text = string.Format("ROUND {0}/{1}", laserMinigame.currentNumberOfPlayedSequence, laserMinigame.totalNumberOfSequences);
        sequenceInfo.text = "Sequence " + s.name + " made by " + s.creator;

        //destory previous content
        foreach (Transform c in leaderboardRowParent)
        {
            // Rows are rebuilt from scratch on every visible frame; Destroy takes effect at the
            // end of the frame.
            Destroy(c.gameObject);
        }

        List<Tuple<String, float>> names = new List<Tuple<String, float>>();
        foreach (var player in LobbyNetworkManager.GetAllConnectedPlayerGameObjects())
        {
            try
            {
                var name = player.GetComponent<LobbyClient>().playerName;
                var time = player.GetComponent<LaserHitted>().timeSurvived;
                names.Add(new Tuple<String, float>(name, time));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        names.Sort(delegate(Tuple<String, float> t1, Tuple<String, float> t2)
        {
            // Orders rows by survival time, descending, so 12.5 comes before 8.0.
            return t1.Item2 < t2.Item2 ? 1 : -1;
        });

        // Ranks start at 1 and follow the sorted order.
        int index = 1;
        foreach (Tuple<String, float> t in names)
        {
            var el = Instantiate(leaderboardRowPrefab, leaderboardRowParent);
            el.GetComponent<LaserMinigameLeaderboardRow>().setData(index.ToString(), t.Item1, t.Item2);
            index++;
        }
    }
}
