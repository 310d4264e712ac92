/*
 * Writes one leaderboard line into this row's Text; for example, place "1", cy and 5 seconds give
 * "1. cy 5.00s".
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserMinigameLeaderboardRow : MonoBehaviour
{
    public void setData(string place, string playerName, float timeSurvived)
    {
        GetComponent<Text>().text = string.Format("{0}. {1} {2:0.00}s", place, playerName, timeSurvived);
    }
}
