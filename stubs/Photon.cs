// Replacement for Photon Unity Networking (PUN), written from its callers in src/; not Exit Games' code.
// PhotonServer stands in for the Photon cloud server, in process: its rooms, players and networked objects.
// RPCs that reach this client run at once; Others reach no one here. A master client request is answered on the
// next frame, as after the server's round trip.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable { }
    public class OperationResponse { }
}

public class PunRPC : Attribute { }
public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }
public enum ClientState { PeerCreated, JoinedLobby, Joined, Disconnecting }
public class DisconnectCause { }
public class TypedLobby { }
public class PhotonStream { }
public struct PhotonMessageInfo { }
public class RoomOptions { public int maxPlayers; }

public interface IPunCallbacks
{
    void OnConnectedToMaster();
    void OnJoinedLobby();
    void OnCreatedRoom();
    void OnJoinedRoom();
    void OnPhotonPlayerConnected(PhotonPlayer newPlayer);
}

public class PhotonPlayer
{
    public string NickName { get; set; } = "";
    internal int ID;
    public override string ToString() => NickName;
}

public class PhotonView : MonoBehaviour
{
    public int viewID;
    public PhotonPlayer owner;
    public bool isMine => owner == PhotonNetwork.player;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        if (target == PhotonTargets.MasterClient && PhotonNetwork.room?.master != PhotonNetwork.player) return;
        foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
            World.Call(script, methodName, parameters, m => m.IsDefined(typeof(PunRPC), false));
    }
}

public class PhotonTransformView : MonoBehaviour
{
    internal Vector3 speed;
    internal float turnSpeed;

    public void SetSynchronizedValues(Vector3 speed, float turnSpeed)
    {
        this.speed = speed;
        this.turnSpeed = turnSpeed;
    }
}

public static class PhotonNetwork
{
    internal static PhotonServer.Room room;
    public static ClientState connectionStateDetailed { get; internal set; } = ClientState.PeerCreated;
    public static PhotonPlayer player { get; internal set; } = new PhotonPlayer();
    public static string playerName { get => player.NickName; set => player.NickName = value; }
    public static PhotonPlayer[] playerList => room?.players.ToArray() ?? new PhotonPlayer[0];
    public static bool isMasterClient => room != null && room.master == player;

    /// <summary>Connects to the in-process server, which puts the client in its lobby.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionStateDetailed != ClientState.PeerCreated) return false; // already connected: refused, nothing changes
        connectionStateDetailed = ClientState.JoinedLobby;
        World.Broadcast("OnConnectedToMaster");
        World.Broadcast("OnJoinedLobby");
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = PhotonServer.JoinOrCreate(roomName, roomOptions.maxPlayers, player, out var created);
        connectionStateDetailed = ClientState.Joined;
        if (created) World.Broadcast("OnCreatedRoom");
        World.Broadcast("OnJoinedRoom");
        return true;
    }

    /// <summary>Asks the server for a new master client; the switch lands on the next frame.</summary>
    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        room.requestedMaster = masterClientPlayer;
        return true;
    }

    /// <summary>The round trip of one request to the in-process server, in milliseconds.</summary>
    public static int GetPing()
    {
        var watch = Stopwatch.StartNew();
        PhotonServer.Ping();
        return (int)watch.ElapsedMilliseconds;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) =>
        PhotonServer.Spawn(player, prefabName, position, rotation);

    public static void Destroy(PhotonView targetView) => UnityEngine.Object.Destroy(targetView.gameObject);

    public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
    {
        if (targetPlayer != player && !isMasterClient)
        {
            UnityEngine.Debug.Log("DestroyPlayerObjects refused: only the master client may destroy another player's objects.");
            return;
        }
        foreach (var go in PhotonServer.owned.Where(o => o.owner == targetPlayer).Select(o => o.go).ToList()) UnityEngine.Object.Destroy(go);
        PhotonServer.owned.RemoveAll(o => o.owner == targetPlayer);
    }
}

/// <summary>The Photon cloud server, in process. The host may add another client's player to the room and
/// spawn that player's copy of a prefab, as the server relays another client's join and instantiate.</summary>
public static class PhotonServer
{
    internal class Room
    {
        public string name;
        public int maxPlayers;
        public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
        public PhotonPlayer master, requestedMaster;
    }

    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    internal static readonly List<(PhotonPlayer owner, GameObject go)> owned = new List<(PhotonPlayer, GameObject)>();
    static int lastActor, lastView;

    internal static Room JoinOrCreate(string name, int maxPlayers, PhotonPlayer joining, out bool created)
    {
        created = !rooms.TryGetValue(name, out var room);
        if (created) rooms[name] = room = new Room { name = name, maxPlayers = maxPlayers, master = joining };
        joining.ID = ++lastActor;
        room.players.Add(joining);
        return room;
    }

    internal static void Ping() { lock (rooms) { } }

    /// <summary>Each frame: the server's answer to a master client request reaches every client.</summary>
    internal static void Service()
    {
        var room = PhotonNetwork.room;
        if (room?.requestedMaster == null) return;
        var changed = room.requestedMaster != room.master;
        room.master = room.requestedMaster;
        room.requestedMaster = null;
        if (changed) World.Broadcast("OnMasterClientSwitched", room.master);
    }

    public static PhotonPlayer AddPlayer(string nickName)
    {
        var other = new PhotonPlayer { NickName = nickName };
        JoinOrCreate(PhotonNetwork.room.name, PhotonNetwork.room.maxPlayers, other, out _);
        World.Broadcast("OnPhotonPlayerConnected", other);
        return other;
    }

    /// <summary>Instantiates a prefab from Resources for its owner: every PhotonView gets a view id and the
    /// owner before the copy Awakes.</summary>
    public static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        var copy = World.Copy((GameObject)Resources.Load(prefabName), position, rotation, go =>
        {
            foreach (var view in go.GetComponentsInChildren<PhotonView>(true))
            {
                view.owner = owner;
                view.viewID = owner.ID * 1000 + ++lastView;
            }
        });
        owned.Add((owner, copy));
        return copy;
    }

    internal static void Reset()
    {
        rooms.Clear();
        owned.Clear();
        lastActor = lastView = 0;
        PhotonNetwork.room = null;
        PhotonNetwork.player = new PhotonPlayer();
        PhotonNetwork.connectionStateDetailed = ClientState.PeerCreated;
    }
}
