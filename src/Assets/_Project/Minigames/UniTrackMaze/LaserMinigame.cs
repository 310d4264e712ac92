/*
 * Holds the round's shared state: a static flag for whether lasers can hit, the list of sequences,
 * and synced values for the selected sequence and the round count.
 */
using System.Collections.Generic;
using Mirror;

public class LaserMinigame : NetworkBehaviour
{
    public static bool vulnerable;
    public List<LaserMinigameSequence> LaserMinigameSquences = new List<LaserMinigameSequence>();
    [SyncVar] public int selectedSequence, currentNumberOfPlayedSequence, totalNumberOfSequences;
}

public class LaserMinigameSequence
{
    public string name, creator;
    public int difficulty;
}
