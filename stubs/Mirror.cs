// Stand-in for Mirror: one host, server and client; a [Command] runs in place, no hook is called.
using System;
using UnityEngine;

namespace Mirror;

public class NetworkBehaviour : MonoBehaviour
{
    /// <summary>
    /// Always true here; in Mirror it holds only on the server.
    /// </summary>
    public bool isServer = true, isLocalPlayer;
}

public class NetworkManager : MonoBehaviour { }

public class SyncVarAttribute : Attribute
{
    public string hook;
}

public class CommandAttribute : Attribute { }
