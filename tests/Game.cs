// Shared set-up: the example's scenes and prefabs on a freshly reset host, and the user's touches.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    static bool registered;

    protected Game()
    {
        if (!registered) Scenes.Register();
        registered = true;
        Host.Reset();
    }

    protected static GameObject Ui(string path) => GameObject.Find(Scenes.Canvas + "(Clone)/" + path);
    protected static T Ui<T>(string path) => Ui(path).GetComponent<T>();

    protected static void Tap(ETCButton button)
    {
        button.OnPointerDown();
        button.OnPointerUp();
    }

    protected static T Part<T>(GameObject root, string name) where T : Component =>
        Array.Find(root.GetComponentsInChildren<T>(true), c => c.name == name);

    /// <summary>新年广场: types the name, taps 连接服务器按钮 and runs the frame that joins and spawns.</summary>
    protected static GameObject JoinPun(string name)
    {
        Application.LoadLevel("新年广场");
        Ui<InputField>("界面/联机界面/昵称输入").text = name;
        Host.Frame();
        Ui<Button>("界面/联机界面/连接服务器按钮").onClick.Invoke();
        Host.Frame();
        return GameObject.Find(name);
    }

    /// <summary>沙漠灰: types the name (and the IP once its field shows), taps the button, runs the frame.</summary>
    protected static GameObject PlayDesert(string name, string button, string ip = "")
    {
        Application.LoadLevel("沙漠灰");
        Ui<InputField>("界面/联机界面/昵称输入").text = name;
        Host.Frame();
        Ui<InputField>("界面/联机界面/IP输入框").text = ip;
        Ui<Button>("界面/联机界面/" + button).onClick.Invoke();
        Host.Frame();
        return GameObject.Find(Scenes.Player + "(Clone)");
    }

    /// <summary>Another peer joins and spawns its player, whose RPCs arrive here.</summary>
    protected static (NetworkPlayer, GameObject) Peer(string name)
    {
        var peer = Host.PeerJoins();
        var copy = Host.InstantiateFrom(peer, (GameObject)Resources.Load(Scenes.Player), new Vector3(1, 0, 1), Quaternion.identity);
        copy.SendMessage("判断是否是别人的玩家", peer);
        copy.SendMessage("玩家的昵称", name);
        return (peer, copy);
    }
}
