/*
 * xUnit tests for the desert game on Unity's legacy Network and NetworkView. PlayDesert starts a
 * session with a name, a hosting or connecting button and an optional address. Peer adds another
 * connected player and returns it with its spawned copy. The tests check name tags, chat text,
 * head counts, which copy keeps its cameras and scripts, faction models and textures, and what
 * remains after leaving. A button click is onClick.Invoke(), which runs its listeners at once,
 * while a dropdown or input field value set here raises no event, so Host.Frame runs before its
 * effect is checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LegacyGameTests : Game
{
    static Text Chat => Ui<Text>("聊天面板/聊天字体/聊天字体1");

    [Fact]
    public void CreateHostsAndSpawnsTheNamedLocalPlayer()
    {
        var me = PlayDesert("老王", "创建服务器按钮");
        // The host's player spawns at x 12, z -30, and its name tag shows the typed name.
        Assert.Equal((12f, -30f), (me.transform.position.x, me.transform.position.z));
        Assert.True(me.GetComponent<用来禁用其他玩家属性>().每帧禁用);
        Assert.Equal("老王", Part<TextMesh>(me, "名字").text);
        Assert.Equal("老王：创建房间成功,IP:127.0.0.1快把IP告诉你的小伙伴吧！", Chat.text);
        // With one peer connected, the head count reads 1 after two frames.
        Peer("小李");
        Host.Frame(2);
        Assert.Equal("您是房主\n当前人数:1", Ui<Text>("当前人数").text);
    }

    [Fact]
    public void ChatThenLeave()
    {
        PlayDesert("老王", "连接服务器按钮", "127.0.0.1");
        var (_, other) = Peer("小李");
        Host.Frame();
        Assert.Equal("小李", Part<TextMesh>(other, "名字").text);
        Ui<InputField>("聊天面板/InputField").text = "你好";
        // The send button posts the input text prefixed with the sender's name. Leaving through
        // the settings button then clears connections, reloads 沙漠灰 and removes the spawned player.
        Tap(Ui<ETCButton>("聊天面板/发送按钮"));
        var chat = Chat;
        Assert.Equal("老王: 你好", chat.text);

        Ui<Button>("设置/断开连接").onClick.Invoke();
        Assert.Equal("老王退出游戏", chat.text);
        Assert.Empty(Network.connections);
        Assert.Equal("沙漠灰", Application.loadedLevelName);
        Assert.Null(GameObject.Find(Scenes.Player + "(Clone)"));
        Assert.Equal("", Chat.text);
    }

    [Fact]
    public void OwnCopyKeepsControlsAnotherIsSwitchedOff()
    {
        var me = PlayDesert("老王", "创建服务器按钮");
        var (_, other) = Peer("小李");
        Host.Frame();
        // Each copy is paired with whether it is local, so every check expects controls, cameras,
        // listener and weapon sync only on the local copy, the third-person weapon only on the
        // other, and layers one higher on the other.
        foreach (var (copy, local) in new[] { (me, true), (other, false) })
        {
            var frame = Part<Transform>(copy, "武器框架").gameObject;
            Assert.Equal(local, copy.GetComponent<玩家移动>().enabled && copy.GetComponent<滑动控制视角>().enabled);
            Assert.Equal(local, Part<Camera>(copy, "主摄像机").enabled && Part<Camera>(copy, "武器摄像机").enabled);
            Assert.Equal(local, copy.GetComponentsInChildren<AudioListener>()[0].enabled);
            Assert.Equal(local, frame.GetComponent<武器框架系统>().enabled && frame.GetComponent<武器框架系统>().是否同步武器类型整数);
            Assert.Equal(local, frame.GetComponent<武器综合控制>().是否同步播放动画);
            Assert.Equal(!local, copy.GetComponentsInChildren<第三人称武器>()[0].enabled);
            Assert.Equal(local ? 8 : 9, Part<Transform>(copy, "M4A1-玫瑰精灵").gameObject.layer);
            Assert.Equal(local ? 9 : 10, Part<Transform>(copy, "人物模型").gameObject.layer);
        }
    }

    [Fact]
    public void FactionDropdownGoesToOwnCopy_AnothersFollowsItsOwner()
    {
        var me = PlayDesert("老王", "创建服务器按钮");
        var (_, other) = Peer("小李");
        // The dropdown changes only the local copy. The other copy's faction changes only through
        // an RPC from its own NetworkView.
        Ui<Dropdown>("界面/联机界面/阵营选择").value = 1;
        Host.Frame();
        foreach (var (copy, faction) in new[] { (me, 1), (other, 0) })
        {
            var 角色 = copy.GetComponent<角色系统>();
            Assert.Equal(faction, 角色.当前角色阵营);
            Assert.Equal((faction == 0, faction == 1), (角色.零_模型[0].activeSelf, 角色.零_模型[1].activeSelf));
        }
        other.GetComponent<NetworkView>().RPC("同步角色阵营", RPCMode.AllBuffered, 1);
        Host.Frame();
        Assert.True(other.GetComponent<角色系统>().零_模型[1].activeSelf);
    }

    [Fact]
    public void MapButtonAddsTheSceneAnUnknownNameNothing()
    {
        Application.LoadLevel("新年广场");
        // The click loads the new scene's objects after one frame, while an unknown map name
        // leaves the loaded level as it was.
        GameObject.Find("地图/地图按钮").GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.NotNull(GameObject.Find("Pun连接"));
        Assert.NotNull(GameObject.Find("说明界面"));
        Assert.False(GameObject.Find("C") == null || GameObject.Find("进入游戏") == null);

        GameObject.Find("地图").GetComponent<地图>().创建地图函数("无此地图");
        Assert.Equal("说明界面", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("说明界面"));
    }

    [Fact]
    public void ConnectControls_HiddenWithoutName_ShownWithOne()
    {
        Application.LoadLevel("沙漠灰");
        var controls = new[] { "创建服务器按钮", "连接服务器按钮", "IP输入框" };
        var objects = System.Array.ConvertAll(controls, c => Ui("界面/联机界面/" + c));
        var name = Ui<InputField>("界面/联机界面/昵称输入");
        Host.Frame();
        Assert.All(objects, o => Assert.False(o.activeSelf));
        // The three connect controls are shown after a name is typed and hidden again once it is
        // cleared.
        name.text = "老王";
        Host.Frame();
        Assert.All(objects, o => Assert.True(o.activeSelf));
        name.text = "";
        Host.Frame();
        Assert.All(objects, o => Assert.False(o.activeSelf));
    }

    [Fact]
    public void Messages_HostAndJoinerSayTheirs_NoHostSpawnsNothing()
    {
        PlayDesert("老王", "创建服务器按钮");
        Assert.StartsWith("老王：创建房间成功,IP:", Chat.text);
        Host.Reset();
        var me = PlayDesert("小李", "连接服务器按钮", "127.0.0.1");
        Assert.Equal("小李已加入游戏", Chat.text);
        Assert.True(me.GetComponent<用来禁用其他玩家属性>().每帧禁用);
        Assert.Single(Network.connections);
        Assert.Null(Ui("当前人数"));
        Host.Reset();
        // An address in the reserved .invalid domain finds no host, so PlayDesert returns null,
        // the chat stays empty and no connection remains.
        Assert.Null(PlayDesert("小李", "连接服务器按钮", "nohost.invalid"));
        Assert.Equal("", Chat.text);
        Assert.Empty(Network.connections);
    }

    [Fact]
    public void PeerDisconnect_RemovesOnlyThatPlayersObjects()
    {
        var me = PlayDesert("老王", "创建服务器按钮");
        var (a, copyA) = Peer("甲");
        var (_, copyB) = Peer("乙");
        // A departure takes effect on the next frame and removes only that peer's copy. A
        // departure with no frame after it leaves the other copies active, and two frames later
        // the count is back to 1.
        Host.PeerLeaves(a);
        Host.Frame();
        Assert.False(copyA.activeInHierarchy);
        Assert.True(copyB.activeInHierarchy && me.activeInHierarchy);
        var (c, _) = Peer("丙");
        Host.PeerLeaves(c);
        Assert.True(copyB.activeInHierarchy);
        Host.Frame(2);
        Assert.Equal("您是房主\n当前人数:1", Ui<Text>("当前人数").text);
    }

    [Fact]
    public void Faction0And1_PickTexturesAndModel()
    {
        var me = PlayDesert("老王", "创建服务器按钮").GetComponent<角色系统>();
        // Each faction value selects the body and face textures carrying its number and shows only
        // its own model.
        foreach (var (faction, body, face) in new[] { (0, "身体0", "脸0"), (1, "身体1", "脸1") })
        {
            Ui<Dropdown>("界面/联机界面/阵营选择").value = faction;
            Host.Frame();
            Assert.Equal((body, face), (me.身体.mainTexture.name, me.脸.mainTexture.name));
            Assert.Equal((faction == 0, faction == 1), (me.零_模型[0].activeSelf, me.零_模型[1].activeSelf));
        }
    }
}
