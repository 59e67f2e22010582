/*
 * Drives the 新年广场 screens through their UI paths: the login form's branches, the panel toggles,
 * the clock, chat, and the owner's admin powers over other clients. Helpers read the five chat
 * lines, post through the send button, and bring in another client through PhotonServer with its
 * buffered name RPC. Most tests join first, with JoinPun or the connect button, so the chat lines
 * and the room master come from a live room. Form runs a frame before reading, so the form's
 * per-frame update has already reacted to the typed text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PunScreensTests : Game
{
    static InputField Field(string path) => Ui<InputField>(path);
    /// <summary>
    /// Lines reads 聊天字体1 to 聊天字体5 in order, so index 0 is the top line and index 1 the second.
    /// </summary>
    static string[] Lines => Enumerable.Range(1, 5).Select(i => Ui<Text>("聊天字体/聊天字体" + i).text).ToArray();

    static void Say(string text)
    {
        // Sets the field and then taps send; tests later check that the field is emptied after a
        // post.
        Field("聊天面板/InputField").text = text;
        Tap(Ui<ETCButton>("聊天面板/发送按钮"));
    }

    /// <summary>Another client joins the room and its copy arrives with its buffered name RPC.</summary>
    static GameObject Other(string name)
    {
        var copy = PhotonServer.Spawn(PhotonServer.AddPlayer(name), Scenes.PunPlayer, new Vector3(), Quaternion.identity);
        copy.GetComponent<PhotonView>().RPC("玩家属性同步", PhotonTargets.AllBuffered, name);
        return copy;
    }

    /// <summary>
    /// Returns whether the connect button exists, the 管理 pivot, and whether the password field's
    /// image is enabled, all read after one frame.
    /// </summary>
    static (bool button, Vector2 管理, bool password) Form()
    {
        Host.Frame();
        return (Ui("界面/联机界面/连接服务器按钮") != null, Ui<RectTransform>("管理").pivot, Field("界面/联机界面/InputField").image.enabled);
    }

    [Fact]
    public void LoginForm_NameShowsConnect_AdminNameAsksPassword()
    {
        Application.LoadLevel("新年广场");
        // With an empty name there is no button and no password box. A plain name adds the button,
        // and 屌长男 with a password swaps the button for the password box.
        Assert.Equal((false, new Vector2(0.5f, 99), false), Form());
        Field("界面/联机界面/昵称输入").text = "小明";
        Assert.Equal((true, new Vector2(0.5f, 99), false), Form());
        Field("界面/联机界面/昵称输入").text = "屌长男";
        Field("界面/联机界面/InputField").text = "123456";
        Assert.Equal((false, new Vector2(0.5f, 99), true), Form());
    }

    [Fact]
    public void LoginBranches_ReservedNamesLeaveTheFormAsItWas()
    {
        Application.LoadLevel("新年广场");
        var name = Field("界面/联机界面/昵称输入");
        // Each starting name sets a form state first, so every reserved name is shown to leave
        // that state unchanged, whether it was empty, plain or the admin branch.
        foreach (var first in new[] { "", "小明", "屌长男" })
        {
            name.text = first;
            var before = Form();
            foreach (var reserved in new[] { "服主", "jalterix", "屌男", "长屌", "巨根", "长屌男", "男屌长", "【服主】屌长男", "【服主】jalterix", "服主屌长男" })
            {
                name.text = reserved;
                Assert.Equal(before, Form());
            }
        }
    }

    [Fact]
    public void Panels_ToggleAndSponsorScreen()
    {
        Application.LoadLevel("新年广场");
        Host.Frame();
        // Each button toggles its panel's pivot between (0.5, 0.5) and (0.5, 10), and the second
        // click must restore the first state.
        foreach (var (button, panel) in new[] { ("聊天界面按钮", "聊天面板"), ("管理", "服主管理界面") })
        {
            Ui<Button>(button).onClick.Invoke();
            Assert.Equal(new Vector2(0.5f, 0.5f), Ui<RectTransform>(panel).pivot);
            Ui<Button>(button).onClick.Invoke();
            Assert.Equal(new Vector2(0.5f, 10), Ui<RectTransform>(panel).pivot);
        }
        GameObject.Find("二维码按钮").GetComponent<Button>().onClick.Invoke();
        Assert.NotNull(GameObject.Find("赞助界面"));
        GameObject.Find("赞助界面/关闭按钮").GetComponent<Button>().onClick.Invoke();
        Assert.Null(GameObject.Find("赞助界面"));
    }

    [Fact]
    public void Clock_ShowsHoursAndMinutesWithLeadingZeros()
    {
        Application.LoadLevel("新年广场");
        // Reading the time both before and after the frame lets the test pass when a minute
        // boundary falls between them.
        var before = DateTime.Now.ToString("HH:mm");
        Host.Frame();
        var after = DateTime.Now.ToString("HH:mm");
        Assert.Contains(GameObject.Find("Pun连接").GetComponent<Pun连接>().时间.text, new[] { before, after });
    }

    [Fact]
    public void Clock_LeadingZerosOnHoursAndMinutes()
    {
        Application.LoadLevel("新年广场");
        var 时间 = GameObject.Find("Pun连接").GetComponent<Pun连接>().时间;
        // The TZ variable is restored and the temp file deleted in finally, so later tests see the
        // machine's own zone.
        string zone = Path.GetTempFileName(), tz = Environment.GetEnvironmentVariable("TZ");
        try
        {
            // Offset is the minutes to add to UTC, wrapped into [-720, 720). For 07:05 (425) at
            // UTC 23:00 (1380), -955 stays -955 under %, +2160 gives 1205, %1440 keeps 1205, and
            // minus 720 gives 485, so 23:00 plus 8:05 reads 07:05.
            foreach (var shown in new[] { "07:05", "07:35", "17:05", "17:35" })
            {
                // A local time zone (TZif file, no transitions) whose offset puts the clock at that time of day.
                var offset = (((int)TimeSpan.Parse(shown).TotalMinutes - (int)DateTime.UtcNow.TimeOfDay.TotalMinutes) % 1440 + 2160) % 1440 - 720;
                var tzif = new byte[54];
                "TZif"u8.CopyTo(tzif);
                tzif[39] = 1; tzif[43] = 4;
                // The offset is stored in seconds, reversed from BitConverter's little-endian
                // order so a little-endian host writes it big-endian.
                BitConverter.GetBytes(offset * 60).Reverse().ToArray().CopyTo(tzif, 44);
                File.WriteAllBytes(zone, tzif);
                Environment.SetEnvironmentVariable("TZ", zone);
                // ClearCachedData makes DateTime.Now in this process use the new TZ instead of the
                // cached zone.
                TimeZoneInfo.ClearCachedData();
                var before = DateTime.Now.ToString("HH:mm");
                Host.Frame();
                Assert.Contains(时间.text, new[] { before, DateTime.Now.ToString("HH:mm") });
                // Only four characters are compared, so a tick such as 07:05 to 07:06 between
                // setting the zone and the frame still matches; the :05 and :35 targets keep the
                // tens digit away from a rollover.
                Assert.Equal(shown[..4], 时间.text[..4]);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
            File.Delete(zone);
        }
    }

    [Fact]
    public void JoinAndChat_ClearsPostsAndCounts()
    {
        Application.LoadLevel("新年广场");
        // Stale text in the second line must be cleared by joining.
        Ui<Text>("聊天字体/聊天字体2").text = "旧的";
        Field("界面/联机界面/昵称输入").text = "小明";
        Host.Frame();
        Ui<Button>("界面/联机界面/连接服务器按钮").onClick.Invoke();
        Host.Frame();
        var player = GameObject.Find("小明");
        // Joining leaves only the yellow join notice on the top line and puts the name on the
        // player's 名字 mesh.
        Assert.Equal(new[] { "<color=#ffff00ff>[小明] 已加入游戏</color>", "", "", "", "" }, Lines);
        Assert.Equal("小明", Part<TextMesh>(player, "名字").text);

        Say("你好");
        // Chat lands below the join notice, in Lines[1], tagged 【玩家】 for a non-owner.
        Assert.Equal("小明【玩家】 : 你好", Lines[1]);
        Assert.Equal("", Field("聊天面板/InputField").text);
        Host.Frame();
        // The head count and the ping update on the next frame, not at the send.
        Assert.Equal("服务器人数：1/20人", Ui<Text>("当前人数").text);
        Assert.True(int.TryParse(Ui<Text>("雷达UI/TGP/Ping").text, out _));
    }

    [Fact]
    public void Chat_FiveLinesThenScrollsUp()
    {
        JoinPun("小明");
        // Joining fills line one, and five more posts push it out, so the lines hold sentences 2
        // to 6 in order.
        for (int i = 2; i <= 6; i++) Say("第" + i + "句");
        Assert.Equal(Enumerable.Range(2, 5).Select(i => "小明【玩家】 : 第" + i + "句"), Lines);
    }

    [Fact]
    public void Chat_FilteredWordsAndEmptyLinePostNothing()
    {
        JoinPun("小明");
        // Neither an empty line nor a line holding a filtered word posts, so only the join notice
        // stays.
        foreach (var text in new[] { "", "傻逼", "sb星河", "傻逼星河" }) Say(text);
        Assert.Equal(new[] { "<color=#ffff00ff>[小明] 已加入游戏</color>", "", "", "", "" }, Lines);
    }

    [Fact]
    public void OwnerPowers_NoticeKickAndOwnerLook()
    {
        // Joining as 星河客 grants the owner's powers tested here: notice, kick, red name, double
        // jump, the four 辅助 objects and the room's master.
        var player = JoinPun("星河客");
        Other("小红");
        Field("服主管理界面/公告输入").text = "今晚维护";
        Ui<Button>("服主管理界面/公告执行").onClick.Invoke();
        Assert.Equal("今晚维护", Ui<Text>("公告").text);

        Field("服主管理界面/要踢的名字").text = "小红";
        Ui<Button>("服主管理界面/执行").onClick.Invoke();
        Assert.Null(GameObject.Find("小红"));
        // The kick notice lands on Lines[1], below the join notice.
        Assert.Equal("<color=#FF0000>服主已把小红移除房间！</color>", Lines[1]);

        Assert.Equal("<color=#FF0000>【服主】星河客</color>", Part<TextMesh>(player, "名字").text);
        Assert.True(player.GetComponent<PUN_玩家移动>().是否玩家连跳);
        Assert.All(new[] { "辅助", "辅助1", "辅助2", "辅助3" }, n => Assert.True(Part<Transform>(player, n).gameObject.activeSelf));
        Assert.Same(PhotonNetwork.player, PhotonNetwork.room.master);
        // The owner's line posts in red even with a filtered word, and lands on Lines[2].
        Say("傻逼");
        Assert.Equal("<color=#FF0000>星河客【服主】 : 傻逼</color>", Lines[2]);
    }

    [Fact]
    public void OwnerNameOnAnothersCopy_ShowsTheOwnerLook_TakesNoMaster()
    {
        JoinPun("小明");
        var owner = Other("星河客");
        // playerList[1] is the other client, so master is handed away before the owner's name RPC
        // reaches its copy.
        PhotonNetwork.SetMasterClient(PhotonNetwork.playerList[1]);
        Host.Frame();
        owner.GetComponent<PhotonView>().RPC("三维名字", PhotonTargets.AllBuffered, "星河客");
        Host.Frame();
        Assert.Equal("<color=#FF0000>【服主】星河客</color>", Part<TextMesh>(owner, "名字").text);
        // A copy showing the owner's look must not take master from that client.
        Assert.Same(PhotonNetwork.playerList[1], PhotonNetwork.room.master);
    }

    [Fact]
    public void KickByName_TakesMasterAndRemovesOnlyThatPlayersObjects()
    {
        var player = JoinPun("小明");
        Other("小红");
        // This second object owned by 小红 keeps the default clone name, so the kick must remove
        // every object of that player, not just the one named 小红.
        PhotonServer.Spawn(PhotonNetwork.playerList[1], Scenes.PunPlayer, new Vector3(), Quaternion.identity);
        PhotonNetwork.SetMasterClient(PhotonNetwork.playerList[1]);
        Host.Frame();
        Field("服主管理界面/要踢的名字").text = "小红";
        Ui<Button>("服主管理界面/执行").onClick.Invoke();
        Host.Frame();
        // Kicking takes master back for the local player.
        Assert.Same(PhotonNetwork.player, PhotonNetwork.room.master);
        Assert.Null(GameObject.Find("小红"));
        Assert.Null(GameObject.Find("PUN玩家(Clone)"));
        Assert.Same(player, GameObject.Find("小明"));
    }

    [Fact]
    public void KickButton_ShowsNameAndRemovesOwnCopyOnly()
    {
        var player = JoinPun("小明");
        var other = Other("小红");
        Assert.Equal("小明", Part<Text>(player, "踢出ZT").text);
        // The button on another's copy removes nothing; only the own copy's button removes its own
        // copy.
        Part<Button>(other, "踢出").onClick.Invoke();
        Assert.Same(other, GameObject.Find("小红"));
        Part<Button>(player, "踢出").onClick.Invoke();
        Assert.Null(GameObject.Find("小明"));
        Assert.Same(other, GameObject.Find("小红"));
    }
}
