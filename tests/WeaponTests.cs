// Weapons in both games (J13-J15, J21, J22): slots, the clips each action plays, sounds and animation events,
// the third-person weapon. Touches drive every copy's controller; events go to the held weapon's object.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : Game
{
    static readonly string[] Names = { "M4A1-玫瑰精灵", "沙漠之鹰", "军用手斧", "红色烟雾弹" }, Parts = { "主", "副", "近身", "投掷" };
    static readonly string[] Clips = { "静止动作", "走路动作", "切枪动作", "换弹动作", "开枪动作", "开枪中动作", "特殊攻击动作",
        "重刀动作", "轻刀1动作", "轻刀2动作", "拔雷动作", "扔雷动作" };

    static ETCButton Button(string name) => Ui<ETCButton>("活着的UI/" + name);
    static ETCTouchPad Pad => Ui<ETCTouchPad>("活着的UI/开枪按钮");
    static GameObject FrameOf(GameObject player) => Part<Transform>(player, "武器框架").gameObject;
    static GameObject[] Models(GameObject player) => Names.Select(n => Part<Animation>(player, n).gameObject).ToArray();
    static GameObject Held(GameObject player) => Models(player).Single(m => m.activeSelf);
    static string Clip(GameObject player) => Clips.FirstOrDefault(Held(player).GetComponent<Animation>().IsPlaying) ?? "";
    static bool Pose(GameObject player, string state) => Part<Animator>(player, "人物模型").GetCurrentAnimatorStateInfo(1).IsName(state);
    static void Event(string name, params GameObject[] players) { foreach (var p in players) Held(p).SendMessage(name); }

    static void Plays(string clip, params GameObject[] players)
    {
        foreach (var p in players) Assert.Equal((p.name, clip), (p.name, Clip(p)));
    }

    static void Hold(int frames) { Pad.OnPointerDown(); Host.Frame(frames); }

    // The owner's switch RPCs as they reach a copy whose weapon frame is off: one step, the slot's model alone, its name.
    static void Relay(GameObject player, int slot)
    {
        var frame = FrameOf(player);
        frame.SendMessage("当前武器类型整数");
        for (int i = 0; i < 4; i++) frame.SendMessage(Parts[i] + "武器同步隐藏", i + 1 == slot);
        frame.SendMessage("同步武器名称", Names[slot - 1]);
    }

    // 换枪下 pressed on this device: one's own copy steps itself, the others follow the owner's RPCs; the draw ends.
    static void Switch(int slot, params GameObject[] copies)
    {
        Tap(Button("换枪下按钮"));
        foreach (var c in copies.Where(c => c.GetComponent<PhotonView>()?.isMine != true)) Relay(c, slot);
        Host.Frame(30);
    }

    // 新年广场: one's own player (clips through its RPCs) and another player's copy (clips played directly).
    static GameObject[] Pun()
    {
        var own = JoinPun("小明");
        var other = PhotonServer.Spawn(PhotonServer.AddPlayer("小红"), Scenes.PunPlayer, new Vector3(0, 0, 0), Quaternion.identity);
        FrameOf(other).SendMessage("同步武器名称", Names[0]);
        Host.Frame(30);
        return new[] { own, other };
    }

    // 沙漠灰: one's own player (hosting) and another peer's copy, told it is not local.
    static GameObject[] Desert()
    {
        Application.LoadLevel("沙漠灰");
        Ui<InputField>("界面/联机界面/昵称输入").text = "老王";
        Host.Frame();
        Ui<Button>("界面/联机界面/创建服务器按钮").onClick.Invoke();
        var own = GameObject.Find("玩家(Clone)");
        var peer = Host.PeerJoins();
        var other = Host.InstantiateFrom(peer, (GameObject)Resources.Load(Scenes.Player), new Vector3(0, 0, 0), Quaternion.identity);
        other.SendMessage("判断是否是别人的玩家", peer);
        FrameOf(other).SendMessage("同步武器名称", Names[0]);
        Host.Frame(30);
        return new[] { own, other };
    }

    [Fact]
    public void J13_PunSwitchShowsTheNextSlotOnBothPersons()
    {
        var own = Pun()[0];
        var frame = FrameOf(own).GetComponent<PUN_武器框架系统>();
        var third = Part<PUN_第三人称武器>(own, "第三人称武器");
        Assert.Equal((1, Names[0]), (frame.武器整数类型, frame.当前武器名称));
        Tap(Button("换枪下按钮"));
        Host.Frame();
        Assert.Equal((2, Names[1]), (frame.武器整数类型, Held(own).name));
        Host.Frame();
        Assert.Equal(Names[1], frame.当前武器名称);
        Assert.Equal(new[] { "副武器_3" }, third.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal(Part<Transform>(own, "右手").position, third.transform.position);
    }

    [Fact]
    public void SlotsCycle1234To1_PunNamesOncePerSwitch_DesertEveryFrame()
    {
        foreach (var pun in new[] { true, false })
        {
            var own = (pun ? Pun() : Desert())[0];
            var frame = FrameOf(own);
            string Named() => frame.GetComponent<PUN_武器框架系统>()?.当前武器名称 ?? frame.GetComponent<武器框架系统>().当前武器名称;
            foreach (var slot in new[] { 2, 3, 4, 1 })
            {
                Switch(slot);
                Assert.Equal((Names[slot - 1], Names[slot - 1]), (Held(own).name, Named()));
            }
            frame.SendMessage("同步武器名称", "");
            Host.Frame(2);
            Assert.Equal(pun ? "" : Names[0], Named());
        }
    }
}
