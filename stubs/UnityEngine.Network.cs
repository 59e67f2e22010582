// Stand-in for Unity's legacy built-in networking and the UnityEngine.Networking base classes (plain, not
// Unity's code). One peer runs here: RPCs that reach this peer run at once; Others reach no one. The host may
// stand for other peers (Host.PeerJoins, Host.PeerLeaves, Host.InstantiateFrom).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Marks a method that a NetworkView's RPC may call; an unmarked one is not found.</summary>
    public class RPC : Attribute { }
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }

    public struct NetworkMessageInfo { }

    public struct NetworkPlayer
    {
        readonly int number;
        internal NetworkPlayer(int number) { this.number = number; }
        public string ipAddress => "127.0.0.1";
        public override string ToString() => number.ToString();
        public override bool Equals(object other) => other is NetworkPlayer p && p.number == number;
        public override int GetHashCode() => number;
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) => a.number == b.number;
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) => a.number != b.number;
    }

    public class NetworkView : Behaviour
    {
        internal NetworkPlayer owner; // who instantiated it; a scene's views are the server's (player 0)
        public bool isMine => owner == Network.player;

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered || (mode == RPCMode.Server && !Network.isServer)) return;
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
                World.Call(script, name, args, m => m.IsDefined(typeof(RPC), false));
        }
    }

    public static class Network
    {
        internal static bool isServer, connected;
        internal static int lastPlayer;
        internal static readonly List<NetworkPlayer> peers = new List<NetworkPlayer>();
        internal static readonly List<(NetworkPlayer owner, GameObject go)> instantiated = new List<(NetworkPlayer, GameObject)>();
        public static NetworkPlayer player { get; private set; } = new NetworkPlayer(-1);
        public static NetworkPlayer[] connections => peers.ToArray();
        public static float sendRate = 15;

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            isServer = connected = true;
            player = new NetworkPlayer(0);
            World.Broadcast("OnServerInitialized");
        }

        /// <summary>Only this machine can answer: any other address fails, as no other host exists here.</summary>
        public static void Connect(string IP, int remotePort)
        {
            if (IP != "127.0.0.1" && IP != "localhost") { World.Broadcast("OnFailedToConnect"); return; }
            connected = true;
            player = new NetworkPlayer(lastPlayer = 1);
            peers.Add(new NetworkPlayer(0));
            World.Broadcast("OnConnectedToServer");
        }

        public static void Disconnect()
        {
            if (!connected) return;
            Reset();
            World.Broadcast("OnDisconnectedFromServer");
        }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) => Spawn(player, prefab, position, rotation);

        internal static GameObject Spawn(NetworkPlayer owner, Object prefab, Vector3 position, Quaternion rotation)
        {
            var copy = World.Copy((GameObject)prefab, position, rotation, go =>
            {
                foreach (var view in go.GetComponentsInChildren<NetworkView>(true)) view.owner = owner;
            });
            instantiated.Add((owner, copy));
            return copy;
        }

        // Buffered RPCs are kept for peers that join later; none can join this lone peer, so none are kept.
        public static void RemoveRPCs(NetworkPlayer playerToRemove) { }

        public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy)
        {
            foreach (var (_, go) in instantiated.Where(i => i.owner == playerToDestroy).ToList()) World.Destroy(go);
            instantiated.RemoveAll(i => i.owner == playerToDestroy);
        }

        public static bool HavePublicAddress() => false;

        internal static void Reset()
        {
            isServer = connected = false;
            player = new NetworkPlayer(-1);
            lastPlayer = 0;
            peers.Clear();
            instantiated.Clear();
        }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkWriter { }
    public class NetworkReader { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }
}
