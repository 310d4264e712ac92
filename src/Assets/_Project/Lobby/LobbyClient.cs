/*
 * Holds a player's synced name and records the position at Start so that Spawn can move the player
 * back there.
 */
using UnityEngine;
using Mirror;

public class LobbyClient : NetworkBehaviour
{
    [SyncVar] public string playerName;
    private Vector3 spawnPosition;

    void Start()
    {
        spawnPosition = transform.position;
    }

    public void Spawn()
    {
        transform.position = spawnPosition;
    }
}
