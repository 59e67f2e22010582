// The start: loads a scene as Unity's player would, plays a user's touches, runs frames and prints what the
// screens show. dotnet run --project example -- [scene] [昵称] [聊天]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The canvas prefab is instantiated into the scene, so its root carries "(Clone)" and every UI
    /// path starts there.
    /// </summary>
    static GameObject Ui(string path) => GameObject.Find(Scenes.Canvas + "(Clone)/" + path);

    static void Tap(ETCButton button)
    {
        button.OnPointerDown();
        button.OnPointerUp();
    }

    public static int Main(string[] args)
    {
        // Missing arguments give the scene 说明界面 and an empty nickname and chat line.
        string scene = args.ElementAtOrDefault(0) ?? "说明界面", name = args.ElementAtOrDefault(1) ?? "", chat = args.ElementAtOrDefault(2) ?? "";
        Scenes.Register();
        Application.LoadLevel(scene);
        // Asking for a scene that was never registered leaves loadedLevelName as it was, so this
        // mismatch catches an unknown name.
        if (Application.loadedLevelName != scene)
        {
            Console.WriteLine("No scene is named " + scene + "; the scenes are 说明界面, 新年广场 and 沙漠灰.");
            return 1;
        }
        if (scene == "说明界面")
        {
            // One frame first runs the screen's Start; the scene 进入游戏 leads to is then read back
            // from loadedLevelName.
            Host.Frame();
            Console.WriteLine("说明界面: tapping 进入游戏");
            GameObject.Find("进入游戏").GetComponent<Button>().onClick.Invoke();
        }
        // Every scene but 沙漠灰 goes through PUN and 连接服务器按钮; 沙漠灰 uses the legacy network and
        // 创建服务器按钮.
        bool pun = Application.loadedLevelName != "沙漠灰";
        var connect = Ui(pun ? "界面/联机界面/连接服务器按钮" : "界面/联机界面/创建服务器按钮").GetComponent<Button>();
        Ui("界面/联机界面/昵称输入").GetComponent<InputField>().text = name;
        Host.Frame();
        if (!connect.gameObject.activeSelf)
        {
            Console.WriteLine(connect.name + " stays hidden for the name \"" + name + "\".");
            return 1;
        }
        connect.onClick.Invoke();
        Host.Frame();
        // A PUN player is looked up by the nickname, a legacy one by its prefab's clone name.
        var player = GameObject.Find(pun ? name : Scenes.Player + "(Clone)");
        // Grounding the controller keeps its moves from sinking, since Move drops downward motion
        // only when grounded.
        Host.Ground(player.GetComponent<CharacterController>(), true);
        Host.Frame(2);
        Ui("聊天面板/InputField").GetComponent<InputField>().text = chat;
        Tap(Ui("聊天面板/发送按钮").GetComponent<ETCButton>());
        Host.Frame();
        Tap(Ui("活着的UI/换枪下按钮").GetComponent<ETCButton>());
        Host.Frame(30);

        Console.WriteLine("scene: " + Application.loadedLevelName);
        if (pun) Console.WriteLine("status: " + GameObject.Find("Pun连接").GetComponent<Pun连接>().状态.text);
        var lines = pun ? Enumerable.Range(1, 5).Select(i => "聊天字体/聊天字体" + i) : new[] { "聊天面板/聊天字体/聊天字体1" };
        foreach (var line in lines) Console.WriteLine("chat: " + Ui(line).GetComponent<Text>().text);
        // Legacy count: the connected peers plus the server's own player.
        Console.WriteLine("players: " + (pun ? Ui("当前人数").GetComponent<Text>().text : Network.connections.Length + 1 + " (" + Ui("当前人数").GetComponent<Text>().text.Replace("\n", " ") + ")"));
        Console.WriteLine("weapon: " + (pun ? player.GetComponentsInChildren<PUN_武器框架系统>()[0].当前武器名称 : player.GetComponentsInChildren<武器框架系统>()[0].当前武器名称));
        Console.WriteLine("position: " + player.transform.position);
        return 0;
    }
}
