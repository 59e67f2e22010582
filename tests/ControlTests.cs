/*
 * xUnit tests drive the player controls through the Game base class. Touch widgets are found by UI
 * path and fed pointer calls, keys come from Host.Press and Host.Release, and Host.Frame advances
 * the scene before speeds, rotations, animator states, sounds and flags are read back. Grounded
 * sets the CharacterController's ground state through the host, so each test decides when the
 * player stands or falls. OtherCopy adds a second player so the tests can check that input moves
 * only the local copy. The last two tests repeat the checks for the desert player.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests : Game
{
    static ETCJoystick Stick => Ui<ETCJoystick>("玩家移动摇杆");
    static ETCButton JumpButton => Ui<ETCButton>("活着的UI/跳跃按钮");
    static ETCTouchPad LookPad => Ui<ETCTouchPad>("玩家滑动区域");
    static Vector3 Speed(GameObject p) => p.GetComponent<PhotonTransformView>().speed;
    static bool Plays(GameObject p, string state, int layer = 2) => Part<Animator>(p, "人物模型").GetCurrentAnimatorStateInfo(layer).IsName(state);

    /// <summary>
    /// Returns the same player so that calls can chain, as in Grounded(JoinPun(...)); passing false
    /// leaves the player airborne.
    /// </summary>
    static GameObject Grounded(GameObject p, bool grounded = true)
    {
        Host.Ground(p.GetComponent<CharacterController>(), grounded);
        return p;
    }

    /// <summary>The in-process server's second player joins and spawns its copy of the PUN player.</summary>
    static GameObject OtherCopy() =>
        Grounded(PhotonServer.Spawn(PhotonServer.AddPlayer("小红"), Scenes.PunPlayer, new Vector3(), Quaternion.identity));

    static GameObject HostDesert() => Grounded(PlayDesert("老王", "创建服务器按钮"));

    /// <summary>
    /// The button is down for exactly one Host.Frame, so every Hold also advances time by one
    /// frame.
    /// </summary>
    static void Hold(ETCButton button)
    {
        button.OnPointerDown();
        Host.Frame();
        button.OnPointerUp();
    }

    /// <summary>
    /// No OnPointerUp follows, so the pad stays pressed with this delta on later frames until the
    /// test releases it; the 暂存的x totals in LegsSnapBackPastThreeHundredOfDrag show it adding up
    /// once per frame.
    /// </summary>
    static void Drag(ETCTouchPad pad, float x, float y)
    {
        pad.OnPointerDown();
        pad.OnDrag(new Vector2(x, y));
    }

    /// <summary>
    /// Both values are rounded to one decimal place per axis, which absorbs the float error of
    /// quaternion round trips.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 1);
        Assert.Equal(expected.y, actual.y, 1);
        Assert.Equal(expected.z, actual.z, 1);
    }

    [Fact]
    public void JoystickAndJumpMoveOwnPlayerOnly()
    {
        var p = Grounded(JoinPun("小明"));
        var copy = OtherCopy();
        // An upward drag is forward: within ten frames the speed reaches its clamp of 400 on x.
        Stick.OnDrag(new Vector2(0, 60));
        Host.Frame(10);
        Assert.Equal(new Vector3(400, 0, 0), Speed(p));
        Assert.True(Plays(p, "女_跑步_前"));
        // Angles read back in 0 to 360, so -90 about x shows as 270, and at that pitch the stub
        // reports any z turn in y.
        Near(new Vector3(270, 90, 0), Part<Transform>(p, "下半身").localEulerAngles);
        Assert.Equal(new Vector3(), copy.transform.position);

        Stick.OnPointerUp();
        Host.Frame(2);
        // The first frame after release keeps full speed here; one 0.8 decay gives 320.
        Assert.Equal(400 * 0.8f, Speed(p).x, 2);
        Assert.True(Plays(p, "女_跑步_静止"));

        // Hold spends one frame jumping on the ground. The next, airborne frame gives 300 - 10,
        // the jump less one step of gravity, and the height gained, 0.29, is that 290 taken at one
        // thousandth per frame.
        Hold(JumpButton);
        var y = p.transform.position.y;
        Grounded(p, false);
        Host.Frame();
        Assert.Equal(300 - 10, Speed(p).y);
        Assert.Equal(y + 0.29f, p.transform.position.y, 3);
        Assert.Equal(new Vector3(), copy.transform.position);
    }

    [Fact]
    public void PlatformPicksInput_WindowsKeys_AndroidJoystick()
    {
        // On Windows the drag does nothing and keys move the player.
        Host.platform = RuntimePlatform.WindowsPlayer;
        var p = Grounded(JoinPun("小明"));
        Stick.OnDrag(new Vector2(0, 60));
        Host.Frame(3);
        Assert.Equal(new Vector3(), Speed(p));
        Host.Press(KeyCode.S);
        Host.Press(KeyCode.A);
        Host.Frame(3);
        // S is backward (-x) and A is left (+z); three frames bring each axis to 100.
        Assert.Equal(new Vector3(-100, 0, 100), Speed(p));
        Host.Release(KeyCode.S);
        Host.Frame(2);
        // With A still held, z goes on to 200, while x is expected at -150 with one 0.8 decay.
        Assert.Equal(new Vector3(-150 * 0.8f, 0, 200), Speed(p));
        Host.Press(KeyCode.Space);
        Host.Frame(2);
        // Space gives the full 300 while the player stays grounded and no gravity is taken off.
        Assert.Equal(300, Speed(p).y);

        // After Host.Reset keys no longer move the player, as on the default platform.
        Host.Reset();
        p = Grounded(JoinPun("小明"));
        Host.Press(KeyCode.W);
        Host.Frame(3);
        Assert.Equal(new Vector3(), Speed(p));
    }

    [Fact]
    public void SpeedClampsAtWeaponSpeedAndDecaysToRest()
    {
        var p = Grounded(JoinPun("小明"));
        // Backward clamps at -400. Three frames after release two 0.8 decays give -256, and sixty
        // more frames end at exactly zero rather than a shrinking remainder.
        Stick.OnDrag(new Vector2(0, -60));
        Host.Frame(20);
        Assert.Equal(new Vector3(-400, 0, 0), Speed(p));
        Stick.OnPointerUp();
        Host.Frame(3);
        Assert.Equal(-400 * 0.8f * 0.8f, Speed(p).x, 2);
        Host.Frame(60);
        Assert.Equal(new Vector3(), Speed(p));
    }

    [Fact]
    public void DiagonalBandsSetTwoDirections()
    {
        var p = Grounded(JoinPun("小明"));
        var move = p.GetComponent<PUN_玩家移动>();
        var legs = Part<Transform>(p, "下半身");
        (bool, bool, bool, bool) Flags(float x, float y)
        {
            Stick.OnDrag(new Vector2(x, y));
            Host.Frame();
            return (move.全局布尔前, move.全局布尔后, move.全局布尔左, move.全局布尔右);
        }
        // (70, 70) and (300, 300) give the same flags, so only the drag's direction counts.
        // Forward-right and back-left share Euler(-90, 50, 0) for the legs, while forward-left
        // gives Euler(-90, 50, 90).
        Assert.Equal((true, false, false, true), Flags(70, 70));
        Assert.Equal(Quaternion.Euler(-90, 50, 0), legs.localRotation);
        Assert.Equal((true, false, false, true), Flags(300, 300));
        Assert.Equal((false, true, true, false), Flags(-60, -60));
        Assert.Equal(Quaternion.Euler(-90, 50, 0), legs.localRotation);
        Assert.Equal((true, false, true, false), Flags(-60, 70));
        Assert.Equal(Quaternion.Euler(-90, 50, 90), legs.localRotation);
        Assert.Equal((false, false, false, true), Flags(90, 30));
        Assert.Equal((true, false, false, false), Flags(40, 90));
        Assert.Equal((false, false, false, false), Flags(55, 95));
    }

    [Fact]
    public void JumpOnlyFromGroundUnlessDoubleJump()
    {
        var p = Grounded(JoinPun("小明"), false);
        Host.Frame();
        Hold(JumpButton);
        Host.Press(KeyCode.Space);
        Host.Frame();
        // -30 is three steps of gravity at 10 each: the frames at 455, inside Hold and at 458.
        // From the air neither the button nor Space starts a jump for this name.
        Assert.Equal(-30, Speed(p).y);

        Host.Reset();
        p = Grounded(JoinPun("星河客"), false);
        Host.Frame();
        Hold(JumpButton);
        Host.Frame();
        // With the name 星河客 the jump from the air goes through: 300 less one frame of gravity.
        Assert.Equal(300 - 10, Speed(p).y);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(300 - 20, Speed(p).y);
    }

    [Fact]
    public void StepsJumpSoundsAndWings()
    {
        var p = Grounded(JoinPun("星河客"));
        var sound = p.GetComponent<AudioSource>();
        var wings = Part<Animator>(p, "翅膀");
        // The first grounded frame plays 跳跃Down and keeps the wings at rest; sixteen running
        // frames then bring a wood step.
        Host.Frame();
        Assert.Equal("跳跃Down", sound.clip.name);
        Assert.True(wings.GetCurrentAnimatorStateInfo(0).IsName("翅膀静止"));
        Stick.OnDrag(new Vector2(0, 60));
        Host.Frame(16);
        Assert.StartsWith("木头脚步声", sound.clip.name);

        Grounded(p, false);
        Host.Frame();
        Assert.Equal("跳跃Up", sound.clip.name);
        Assert.True(wings.GetCurrentAnimatorStateInfo(0).IsName("翅膀飞翔"));
        // The clip is cleared so that the check can show twenty airborne frames play nothing new;
        // only landing brings back 跳跃Down and the resting wings.
        sound.clip = null;
        Host.Frame(20);
        Assert.Null(sound.clip);
        Grounded(p);
        Host.Frame();
        Assert.Equal("跳跃Down", sound.clip.name);
        Assert.True(wings.GetCurrentAnimatorStateInfo(0).IsName("翅膀静止"));
    }

    [Fact]
    public void StepsAreWoodOrWaterAtMostEveryThreeTenths()
    {
        // With 0.1 s frames a step sounds within three frames and none in the next two (0.2 s).
        // After the water trigger the next frame, 0.3 s after the last step, plays a water step.
        Host.deltaTime = 0.1f;
        var p = Grounded(JoinPun("小明"));
        var sound = p.GetComponent<AudioSource>();
        Stick.OnDrag(new Vector2(0, 60));
        Host.Frame(3);
        Assert.StartsWith("木头脚步声", sound.clip.name);
        sound.clip = null;
        Host.Frame(2);
        Assert.Null(sound.clip);
        // SendMessage runs OnTriggerEnter on each script of 水下, passing the player's controller.
        GameObject.Find("水下").SendMessage("OnTriggerEnter", p.GetComponent<CharacterController>());
        Host.Frame();
        Assert.StartsWith("水脚步声", sound.clip.name);
    }

    [Fact]
    public void DragsTurnOwnPlayerCameraWaistAndLegs()
    {
        var p = JoinPun("小明");
        var copy = OtherCopy();
        // A drag of (10, 4) turns by half its size: the body yaws 5, 主摄像机 pitches -2 (read back as
        // 358), 腰部 pitches 4/15 and 腿 rolls 5.
        Drag(LookPad, 10, 4);
        Host.Frame();
        Near(new Vector3(0, 5, 0), p.transform.localRotation.eulerAngles);
        Near(new Vector3(358, 0, 0), Part<Transform>(p, "主摄像机").localRotation.eulerAngles);
        Near(new Vector3(4 / 15f, 0, 0), Part<Transform>(p, "腰部").localRotation.eulerAngles);
        Near(new Vector3(0, 0, 5), Part<Transform>(p, "腿").localRotation.eulerAngles);
        LookPad.OnPointerUp();
        // The fire button also turns the view: -20 takes the yaw from 5 to -5, read back as 355,
        // and the other copy is untouched.
        Drag(Ui<ETCTouchPad>("活着的UI/开枪按钮"), -20, 0);
        Host.Frame();
        Near(new Vector3(0, 355, 0), p.transform.localRotation.eulerAngles);
        Assert.Equal(Quaternion.identity, copy.transform.localRotation);
    }

    [Fact]
    public void LegsSnapBackPastThreeHundredOfDrag()
    {
        var p = JoinPun("小明");
        var look = p.GetComponent<PUN_滑动>();
        var legs = Part<Transform>(p, "腿");
        // Two frames of 100 give 200 and roll the legs 100. The third frame reaches 300, which
        // resets the total to 0 and snaps the legs to Euler(-89.88, 0, 90).
        Drag(LookPad, 100, 0);
        Host.Frame(2);
        Assert.Equal(200, look.暂存的x);
        Near(new Vector3(0, 0, 100), legs.localRotation.eulerAngles);
        Host.Frame();
        Assert.Equal(0, look.暂存的x);
        Assert.Equal(Quaternion.Euler(-89.88f, 0, 90), legs.localRotation);
        // The same limit holds the other way: two frames of -150 reach -300 and reset.
        Drag(LookPad, -150, 0);
        Host.Frame(2);
        Assert.Equal(0, look.暂存的x);
    }

    [Fact]
    public void OtherCopyLosesCamerasAndTakesOtherLayers()
    {
        var p = JoinPun("小明");
        var copy = OtherCopy();
        Host.Frame();
        var (own, other) = (p.GetComponent<PUN_禁用>(), copy.GetComponent<PUN_禁用>());
        // The other copy has its cameras, 武器框架 and 听力 off and 小地图摄像机 inactive, with 歌 on; the
        // local player is the reverse. The other copy's layers are one higher: 10, 9, 10 against
        // 9, 8, 9.
        Assert.False(other.场景摄像机.enabled || other.武器摄像机.enabled || other.武器框架.enabled || other.听力.enabled);
        Assert.False(other.小地图摄像机.activeSelf);
        Assert.Equal((10, 9, 10), (other.第三人称模型.layer, other.武器框架.gameObject.layer, other.第三人称武器.gameObject.layer));
        Assert.True(other.歌.enabled);
        Assert.True(own.场景摄像机.enabled && own.武器摄像机.enabled && own.武器框架.enabled && own.听力.enabled);
        Assert.Equal((9, 8, 9), (own.第三人称模型.layer, own.武器框架.gameObject.layer, own.第三人称武器.gameObject.layer));
        Assert.False(own.歌.enabled);
    }

    [Fact]
    public void RadarTurnsWithPadAndAreaNamesShow()
    {
        var p = JoinPun("小明");
        var radar = Ui("雷达UI/TGP").transform;
        // A held drag of 20 turns the radar 2 about z per frame, 6 after three frames.
        Drag(LookPad, 20, 0);
        Host.Frame(3);
        Near(new Vector3(0, 0, 6), radar.localEulerAngles);
        // Another player's entry leaves the area text empty; only the local player's entry writes
        // the area name.
        GameObject.Find("水下").SendMessage("OnTriggerEnter", OtherCopy().GetComponent<CharacterController>());
        Assert.Equal("", Ui<Text>("雷达UI/报点").text);
        GameObject.Find("广场").SendMessage("OnTriggerEnter", p.GetComponent<CharacterController>());
        Assert.Equal("广场", Ui<Text>("雷达UI/报点").text);
    }

    [Fact]
    public void RadarCoastsToAStopAfterRelease()
    {
        Application.LoadLevel("新年广场");
        var radar = Ui("雷达UI/TGP").transform;
        // One frame at -20 turns the radar 2. After release each frame turns 0.08 less, 1.92 then
        // 1.84 down to 0.08, and those 24 frames add up to 24 before it stops.
        Drag(LookPad, -20, 0);
        Host.Frame();
        LookPad.OnPointerUp();
        Host.Frame();
        Near(new Vector3(0, 0, 360 - 2 - 1.92f), radar.localEulerAngles);
        Host.Frame(40);
        var stop = radar.localEulerAngles;
        Near(new Vector3(0, 0, 360 - 2 - 24), stop);
        Host.Frame(5);
        Assert.Equal(stop, radar.localEulerAngles);
    }

    [Fact]
    public void DesertPlayerMovesByJoystickKeysAndJumps()
    {
        var p = HostDesert();
        var body = Part<Animator>(p, "人物模型");
        // The desert body animator starts with layer 0 off and layers 1 and 2 at full weight.
        Assert.Equal((0f, 1f, 1f), (body.GetLayerWeight(0), body.GetLayerWeight(1), body.GetLayerWeight(2)));
        var start = p.transform.position;
        // A left drag plays the left run and moves the player 2.2 along +z in ten frames.
        Stick.OnDrag(new Vector2(-60, 0));
        Host.Frame(10);
        Assert.True(Plays(p, "女_跑步_左"));
        Near(new Vector3(270, 90, 0), Part<Transform>(p, "下半身").localEulerAngles);
        Near(start + new Vector3(0, 0, 2.2f), p.transform.position);
        Stick.OnPointerUp();
        Host.Frame(40);
        Assert.True(Plays(p, "女_跑步_静止"));
        Host.Press(KeyCode.W);
        // After ten frames of W the speed is steady, and one frame moves 0.4 along x.
        Host.Frame(10);
        start = p.transform.position;
        Host.Frame();
        Assert.Equal(start.x + 0.4f, p.transform.position.x, 3);
        Host.Release(KeyCode.W);

        start = p.transform.position;
        // Each frame moves y by one thousandth of the vertical speed as gravity takes 10 off it.
        // That gives 0.3 on the jump frame, 0.29 on the next (0.59 in all) and 0.28 on the frame
        // inside Hold (0.87), so the button adds no jump in the air.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Assert.Equal(start.y + 0.3f, p.transform.position.y, 3);
        Grounded(p, false);
        Host.Frame();
        Assert.True(Plays(p, "女_跳跃"));
        Assert.Equal(start.y + 0.59f, p.transform.position.y, 3);
        Hold(JumpButton);
        Assert.Equal(start.y + 0.87f, p.transform.position.y, 3);
        Host.Frame(40);
        // Once grounded again, three frames leave y unchanged.
        start = Grounded(p).transform.position;
        Host.Frame(3);
        Assert.Equal(start.y, p.transform.position.y);
    }

    [Fact]
    public void DesertDragsTurnPlayerAndLegsTheOtherWay()
    {
        var p = HostDesert();
        var look = p.GetComponent<滑动控制视角>();
        // The desert legs roll the other way: 355 where the PUN player's read 5.
        Drag(LookPad, 10, 4);
        Host.Frame();
        Near(new Vector3(0, 5, 0), p.transform.localRotation.eulerAngles);
        Near(new Vector3(358, 0, 0), Part<Transform>(p, "主摄像机").localRotation.eulerAngles);
        Near(new Vector3(0, 0, 355), Part<Transform>(p, "腿").localRotation.eulerAngles);
        LookPad.OnPointerUp();
        // The earlier 10 plus this 290 bring 暂存的x to 300, so it resets to 0 and the legs snap as
        // in LegsSnapBackPastThreeHundredOfDrag.
        Drag(Ui<ETCTouchPad>("活着的UI/开枪按钮"), 290, 0);
        Host.Frame();
        Assert.Equal(0, look.暂存的x);
        Assert.Equal(Quaternion.Euler(-89.88f, 0, 90), Part<Transform>(p, "腿").localRotation);
    }
}
