/*
 * Returns the GameObject of every LobbyClient in the scene, in scene order.
 */
using System.Linq;
using Mirror;

public class LobbyNetworkManager : NetworkManager
{
    public static UnityEngine.GameObject[] GetAllConnectedPlayerGameObjects()
    {
        return FindObjectsOfType<LobbyClient>().Select(client => client.gameObject).ToArray();
    }
}
