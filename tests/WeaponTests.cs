// Weapons in both games: slots, the clips each action plays, sounds and animation events,
// the third-person weapon. Touches drive every copy's controller; the clips send their events to the held weapon's object.
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Game
{
    /// <summary>
    /// Names and Parts share slot order 1 to 4, so Names[slot - 1] and Parts[slot - 1] refer to the
    /// same slot.
    /// </summary>
    static readonly string[] Names = { "M4A1-玫瑰精灵", "沙漠之鹰", "军用手斧", "红色烟雾弹" }, Parts = { "主", "副", "近身", "投掷" };
    /// <summary>
    /// Clip returns the first of these that the held model is playing, so when two play at once the
    /// earlier entry wins.
    /// </summary>
    static readonly string[] Clips = { "静止动作", "走路动作", "切枪动作", "换弹动作", "开枪动作", "开枪中动作", "特殊攻击动作",
        "重刀动作", "轻刀1动作", "轻刀2动作", "拔雷动作", "扔雷动作" };

    static ETCButton Button(string name) => Ui<ETCButton>("活着的UI/" + name);
    static ETCTouchPad Pad => Ui<ETCTouchPad>("活着的UI/开枪按钮");
    static GameObject FrameOf(GameObject player) => Part<Transform>(player, "武器框架").gameObject;
    static GameObject[] Models(GameObject player) => Names.Select(n => Part<Animation>(player, n).gameObject).ToArray();
    /// <summary>
    /// Single throws unless exactly one of the four models is active, so every check through Held
    /// also asserts that one weapon is shown.
    /// </summary>
    static GameObject Held(GameObject player) => Models(player).Single(m => m.activeSelf);
    /// <summary>
    /// This is an empty string when none of the listed clips plays, which tests assert through
    /// Plays with an empty clip.
    /// </summary>
    static string Clip(GameObject player) => Clips.FirstOrDefault(Held(player).GetComponent<Animation>().IsPlaying) ?? "";
    /// <summary>
    /// Reads the state on Animator layer 1, the layer that every pose assertion checks.
    /// </summary>
    static bool Pose(GameObject player, string state) => Part<Animator>(player, "人物模型").GetCurrentAnimatorStateInfo(1).IsName(state);
    /// <summary>
    /// Sends the event to the held model, as an animation event from its clip would.
    /// </summary>
    static void Event(string name, params GameObject[] players) { foreach (var p in players) Held(p).SendMessage(name); }

    static void Plays(string clip, params GameObject[] players)
    {
        // The player's name is paired with the clip, so a failure shows which copy disagreed.
        foreach (var p in players) Assert.Equal((p.name, clip), (p.name, Clip(p)));
    }

    /// <summary>
    /// Presses the fire pad and runs frames without releasing it; tests release it with
    /// Pad.OnPointerUp.
    /// </summary>
    static void Hold(int frames) { Pad.OnPointerDown(); Host.Frame(frames); }

    // The owner's switch RPCs as they reach a copy whose weapon frame is off: one step, the slot's model alone, its name.
    static void Relay(GameObject player, int slot)
    {
        var frame = FrameOf(player);
        // Each message is true only when i + 1 equals slot, so slot 2 shows 副 alone and hides the
        // other three.
        frame.SendMessage("当前武器类型整数");
        for (int i = 0; i < 4; i++) frame.SendMessage(Parts[i] + "武器同步隐藏", i + 1 == slot);
        frame.SendMessage("同步武器名称", Names[slot - 1]);
    }

    // 换枪下 pressed: one's own copy steps itself, another's follows its owner's RPCs; the draw plays out.
    static void Switch(int slot, params GameObject[] others)
    {
        // The 30 frames let the draw finish, so the next action starts from idle.
        Tap(Button("换枪下按钮"));
        foreach (var other in others) Relay(other, slot);
        Host.Frame(30);
    }

    // 新年广场: one's own player (clips through its RPCs) and another player's copy (clips played directly).
    static GameObject[] Pun()
    {
        var own = JoinPun("小明");
        var other = PhotonServer.Spawn(PhotonServer.AddPlayer("小红"), Scenes.PunPlayer, new Vector3(0, 0, 0), Quaternion.identity);
        // The copy is given the first weapon's name by hand, then 30 frames let both players
        // settle to idle.
        FrameOf(other).SendMessage("同步武器名称", Names[0]);
        Host.Frame(30);
        return new[] { own, other };
    }

    // 沙漠灰: one's own player (hosting) and another peer's copy, told it is not local.
    static GameObject[] Desert()
    {
        var own = PlayDesert("老王", "创建服务器按钮");
        // Peer returns a pair whose second item is the copy.
        var (_, other) = Peer("小李");
        FrameOf(other).SendMessage("同步武器名称", Names[0]);
        Host.Frame(30);
        return new[] { own, other };
    }

    [Fact]
    public void PunOwnersSwitchShowsTheNextSlotOnBothPersons()
    {
        var players = Pun();
        var frame = FrameOf(players[0]).GetComponent<PUN_武器框架系统>();
        var third = Part<PUN_第三人称武器>(players[0], "第三人称武器");
        Assert.Equal((1, Names[0]), (frame.武器整数类型, frame.当前武器名称));
        Tap(Button("换枪下按钮"));
        Host.Frame();
        // One tap and one frame step to slot 2, show the pistol model and rename the frame.
        Assert.Equal((2, Names[1], Names[1]), (frame.武器整数类型, Held(players[0]).name, frame.当前武器名称));
        // Skip(1) drops the third-person holder itself, leaving only the one spawned model, 副武器_3,
        // which sits at the right hand.
        Assert.Equal(new[] { "副武器_3" }, third.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal(Part<Transform>(players[0], "右手").position, third.transform.position);
        // The other copy stays on slot 1, since no relay was sent to it.
        Assert.Equal(1, FrameOf(players[1]).GetComponent<PUN_武器框架系统>().武器整数类型);
    }

    [Fact]
    public void SlotsCycle1234To1_PunNamesOncePerSwitch_DesertEveryFrame()
    {
        foreach (var pun in new[] { true, false })
        {
            // Both games run the same cycle of 2, 3, 4 and back to 1, each switch showing and
            // naming that slot.
            var own = (pun ? Pun() : Desert())[0];
            var frame = FrameOf(own);
            string Named() => frame.GetComponent<PUN_武器框架系统>()?.当前武器名称 ?? frame.GetComponent<武器框架系统>().当前武器名称;
            foreach (var slot in new[] { 2, 3, 4, 1 })
            {
                Switch(slot);
                Assert.Equal((Names[slot - 1], Names[slot - 1]), (Held(own).name, Named()));
            }
            // A blank name separates the games: 新年广场 keeps the blank because it names only on a
            // switch, while 沙漠灰 restores Names[0] within two frames.
            frame.SendMessage("同步武器名称", "");
            Host.Frame(2);
            Assert.Equal(pun ? "" : Names[0], Named());
        }
    }

    [Fact]
    public void PunActionsPlayTheHandlersClips_OwnThroughRpc_OtherDirectly()
    {
        var players = Pun();
        var own = players[0];
        var move = own.GetComponent<PUN_玩家移动>();
        Plays("静止动作", players);
        Assert.True(Pose(own, "M4A1-玫瑰精灵_持枪"));
        // Rifle speeds are 400 walk and 300 jump; later the pistol raises walking to 450 and the
        // grenade to 480.
        Assert.Equal((400f, 300f), (move.玩家行走速度, move.跳跃高度));
        Ui<ETCJoystick>("玩家移动摇杆").OnDrag(new Vector2(0, 100));
        // Both controllers are grounded so the drag counts as walking on each copy.
        foreach (var p in players) Host.Ground(p.GetComponent<CharacterController>(), true);
        Host.Frame();
        Plays("走路动作", players);
        Ui<ETCJoystick>("玩家移动摇杆").OnPointerUp();
        // Ten frames after the stick is released, both copies are idle again.
        Host.Frame(10);
        Plays("静止动作", players);
        Tap(Button("换弹按钮"));
        Host.Frame(2);
        Plays("换弹动作", players);
        Assert.True(Pose(own, "M4A1-玫瑰精灵_换弹"));
        Host.Frame(30);
        Hold(1);
        Plays("开枪动作", players);
        Assert.True(Pose(own, "M4A1-玫瑰精灵_开枪"));
        Pad.OnPointerUp();

        // Each switch is relayed to the other copy too, so both hold the same slot and play the
        // same clip.
        Switch(2, players[1]);
        Assert.Equal(450f, move.玩家行走速度);
        Hold(2);
        Plays("开枪动作", players);
        Assert.True(Pose(own, "沙漠之鹰_开枪"));
        Pad.OnPointerUp();
        Switch(3, players[1]);
        Hold(2);
        Plays("轻刀1动作", players);
        // The axe's first swing plays 轻刀1 while the pose reads the axe's 换弹 state.
        Assert.True(Pose(own, "军用手斧_换弹"));
        Pad.OnPointerUp();
        Switch(4, players[1]);
        // The grenade's idle pose shows as soon as the switch ends.
        Assert.True(Pose(own, "女_手雷动作_静止"));
        Hold(1);
        Plays("拔雷动作", players);
        Assert.Equal(480f, move.玩家行走速度);
    }

    [Fact]
    public void PunWeaponEventsSoundThroughTheRpcAndEndActions()
    {
        var players = Pun();
        var (own, other) = (players[0], players[1]);
        var control = FrameOf(own).GetComponent<PUN_武器综合控制>();
        string Sound(GameObject p) => Held(p).GetComponent<AudioSource>().clip.name;
        Assert.Equal(("切枪声音", "切枪声音"), (Sound(own), Sound(other)));
        Tap(Button("换弹按钮"));
        var heard = new System.Collections.Generic.List<string>();
        // Runs frames while the reload flag is set and fails past 26 frames, recording the own
        // weapon's clip name each frame.
        for (int frames = 0; control.触发换弹; frames++)
        {
            Assert.True(frames < 27, "the reload ends with its 0.5 s clip");
            Host.Frame();
            heard.Add(Sound(own));
        }
        // Distinct keeps first-seen order, so this checks the order of the sounds, not just that
        // each occurs.
        Assert.Equal(new[] { "切枪声音", "换弹声音1", "换弹声音2", "换弹声音3" }, heard.Distinct());
        Tap(Button("特殊攻击按钮"));
        Host.Frame(30);
        // The special attack's flag is cleared within 30 frames.
        Assert.False(control.触发特殊攻击);
        Hold(1);
        // Firing changes only the own copy's sound; the other copy keeps the switch sound.
        Assert.Equal(("开枪声音1", "切枪声音"), (Sound(own), Sound(other)));
    }

    [Fact]
    public void EachSoundEventPlaysItsClipOnTheHeldWeapon()
    {
        var players = Pun();
        var sounds = new[]
        {
            "所有枪械_特殊攻击声音 特殊攻击声音1", "", "刀_重刀声音 重刀声音 刀_轻刀1声音 轻刀1声音 刀_轻刀2声音 轻刀2声音", "拔雷声音_ 拔雷声音",
        };
        for (int slot = 1; slot <= 4; slot++)
        {
            // Slot 1 is already held after Pun(), so switching starts at slot 2.
            if (slot > 1) Switch(slot, players[1]);
            var pairs = sounds[slot - 1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Event(pairs[i], players[0]);
                Assert.Equal(pairs[i + 1], Held(players[0]).GetComponent<AudioSource>().clip.name);
            }
        }
    }

    [Fact]
    public void RifleFiresThenHolds_ReloadBlockedWhileFiring_FreeAfterTheShot_SpecialCancelsReload()
    {
        var players = Pun();
        // Reload starts, then the special attack replaces it on both copies, and 30 frames later
        // both are idle.
        Tap(Button("换弹按钮"));
        Host.Frame();
        Plays("换弹动作", players);
        Tap(Button("特殊攻击按钮"));
        Host.Frame();
        Plays("特殊攻击动作", players);
        Host.Frame(30);
        Plays("静止动作", players);
        // Holding fire plays the shot and then the ongoing fire clip, and a reload tap during it
        // changes nothing.
        Hold(2);
        Plays("开枪动作", players);
        Host.Frame();
        Plays("开枪中动作", players);
        Tap(Button("换弹按钮"));
        Host.Frame(10);
        Plays("开枪中动作", players);
        Pad.OnPointerUp();
        Host.Frame();
        Plays("开枪动作", players);
        // SelectMany is lazy, so ToList drives the 40 frames, collecting every copy's clip each
        // frame to show that no reload starts after firing.
        var seen = Enumerable.Range(0, 40).SelectMany(_ => { Host.Frame(); return players.Select(Clip); });
        Assert.DoesNotContain("换弹动作", seen.ToList());
        // After firing has settled, a reload tap is accepted again.
        Tap(Button("换弹按钮"));
        Host.Frame(2);
        Plays("换弹动作", players);
    }

    [Fact]
    public void AxeTogglesLightHeavy_LightCombo_HeavyWaitsForTheLightSwing()
    {
        var players = Pun();
        Switch(2, players[1]);
        Switch(3, players[1]);
        // Holding with the axe gives light swing 1, then 21 frames later swing 2.
        Hold(1);
        Plays("轻刀1动作", players);
        Host.Frame(21);
        Plays("轻刀2动作", players);
        var toggle = Button("轻重切换");
        Tap(toggle);
        // The toggle's normal and pressed sprites both switch to the heavy icon.
        Assert.Equal(("重", "重"), (toggle.normalSprite.name, toggle.pressedSprite.name));
        Host.Frame();
        // The current light swing finishes before the heavy swing starts, 30 frames on.
        Plays("轻刀2动作", players);
        Host.Frame(30);
        Plays("重刀动作", players);
        Pad.OnPointerUp();
        Tap(toggle);
        Assert.Equal("轻", toggle.normalSprite.name);
    }

    [Fact]
    public void GrenadePullsWhileHeld_ThrowsOnReleaseOncePulled()
    {
        var players = Pun();
        for (int slot = 2; slot <= 4; slot++) Switch(slot, players[1]);
        // Held for 20 frames the pull plays; 10 frames later it has ended and nothing plays while
        // the pad is still down.
        Hold(20);
        Plays("拔雷动作", players);
        Host.Frame(10);
        Plays("", players);
        // Release throws once the pin is pulled, and both copies then return to idle.
        Pad.OnPointerUp();
        Host.Frame(2);
        Plays("扔雷动作", players);
        Assert.True(Pose(players[0], "女_手雷动作_扔雷"));
        Host.Frame(30);
        Plays("静止动作", players);
    }

    [Fact]
    public void DesertSwitchStepsAndClearsReloadAndSpecial_OthersThirdPersonMirrors()
    {
        var players = Desert();
        var (own, other) = (players[0], players[1]);
        var frame = FrameOf(own).GetComponent<武器框架系统>();
        var control = FrameOf(own).GetComponent<武器综合控制>();
        Tap(Button("特殊攻击按钮"));
        Tap(Button("换弹按钮"));
        // Both flags can be set at once, and the switch tap clears both immediately while stepping
        // to slot 2.
        Assert.True(control.触发换弹 && control.触发特殊攻击);
        Tap(Button("换枪下按钮"));
        Assert.Equal(2, frame.武器整数类型);
        Assert.False(control.触发换弹 || control.触发特殊攻击);
        Host.Frame(2);
        // The model and the name follow after two frames.
        Assert.Equal((Names[1], Names[1]), (Held(own).name, frame.当前武器名称));
        // Once the relay arrives, the other copy's third-person weapon shows the pistol at its
        // right hand.
        Relay(other, 2);
        Host.Frame();
        var third = Part<第三人称武器>(other, "第三人称武器");
        Assert.Equal(new[] { "副武器_3" }, third.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));
        Assert.Equal(Part<Transform>(other, "右手").position, third.transform.position);
    }

    [Fact]
    public void DesertOwnCopySendsItsClipsToOthers_AnothersCopyPlaysThem()
    {
        var players = Desert();
        var (own, other) = (players[0], players[1]);
        var control = FrameOf(own).GetComponent<武器综合控制>();
        Plays("静止动作", other);
        var view = FrameOf(other).GetComponent<NetworkView>(); // its owner's RPCs arrive
        // Calling the RPCs on the copy's NetworkView plays the walk clip and the reload pose on
        // it.
        view.RPC("第一人称武器动画同步", RPCMode.All, "走路动作");
        view.RPC("第三人称持枪动画同步", RPCMode.All, "M4A1-玫瑰精灵_换弹", 1);
        Plays("走路动作", other);
        Assert.True(Pose(other, "M4A1-玫瑰精灵_换弹"));
        // From here the own player's inputs play on the other copy: fire, then ongoing fire, fire
        // again on release, and idle after 10 frames.
        Hold(2);
        Plays("开枪动作", other);
        Host.Frame();
        Plays("开枪中动作", other);
        Pad.OnPointerUp();
        Host.Frame();
        Plays("开枪动作", other);
        Host.Frame(10);
        Plays("静止动作", other);
        foreach (var (button, clip) in new[] { ("换弹按钮", "换弹动作"), ("特殊攻击按钮", "特殊攻击动作") })
        {
            Tap(Button(button));
            Host.Frame();
            Plays(clip, other);
            // The own copy plays nothing itself while the other copy plays the clip.
            Plays("", own);
            Assert.False(control.触发换弹 || control.触发特殊攻击); // sent once, not every frame
            Host.Frame(30);
            Plays("静止动作", other);
        }
        string[] firstClip = { "开枪动作", "重刀动作", "拔雷动作" };
        for (int slot = 2; slot <= 4; slot++)
        {
            Switch(slot, players[1]);
            // Toggling to heavy on the axe makes its first clip 重刀 rather than a light swing.
            if (slot == 3) Tap(Button("轻重切换"));
            Hold(1);
            Plays(firstClip[slot - 2], other);
            Plays("", own);
            Pad.OnPointerUp();
            // With the pistol, the reload flag is already clear one frame after a tap that follows
            // firing.
            if (slot == 2) { Tap(Button("换弹按钮")); Host.Frame(); Assert.False(control.触发换弹); }
        }
        // Holding the grenade sets 480 on both copies.
        Assert.Equal((480f, 480f), (own.GetComponent<玩家移动>().玩家行走速度, other.GetComponent<玩家移动>().玩家行走速度));
        // After the release, 25 frames bring the throw to the other copy.
        Host.Frame(25);
        Plays("扔雷动作", other);
    }
}
