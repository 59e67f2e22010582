// The host's part of the assets that Unity's editor would hold: the canvas and player prefabs and the scenes
// 说明界面, 新年广场 and 沙漠灰, with their inspector values and inspector-wired handlers. Art and sound are blank.
using System;
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Names under which the prefabs are registered and loaded with Resources.Load; Program also
    /// builds its UI paths from Canvas plus "(Clone)".
    /// </summary>
    public const string Canvas = "EasyTouchControlsCanvas", PunPlayer = "PUN玩家", Player = "玩家";

    /// <summary>
    /// Prefabs are built once, before any scene; the scene builders only run at a load, so by then
    /// Resources.Load finds every prefab they ask for.
    /// </summary>
    public static void Register()
    {
        BuildCanvas();
        BuildPunPlayer();
        BuildPlayer();
        Host.RegisterScene("说明界面", 说明界面Scene);
        Host.RegisterScene("新年广场", 新年广场Scene);
        Host.RegisterScene("沙漠灰", 沙漠灰Scene);
    }

    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        // A child of a node with a RectTransform gets its own, so everything under the canvas
        // stays a UI node; a root or plain parent gives a plain Transform.
        var go = parent?.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    // The node at that path under root, made with its parents where missing; the components go on it.
    static GameObject Path(GameObject root, string path, params Type[] components)
    {
        var at = root;
        // Each segment matches only direct children, inactive ones included, so 界面/联机界面/昵称输入 and
        // then 界面/联机界面/IP输入框 share the same 界面 and 联机界面 nodes, while a same-named node deeper down
        // is never reused.
        foreach (var name in path.Split('/'))
            at = at.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name && t.parent == at.transform)?.gameObject ?? Node(at, name);
        // Components are added on every call, so a path given twice would carry them twice.
        foreach (var type in components) at.AddComponent(type);
        return at;
    }

    /// <summary>
    /// A blank asset that holds only its name, used for every sound, sprite, material and texture.
    /// </summary>
    static T Clip<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
    /// <summary>
    /// Numbered from 1: Clips("换弹声音", 3) gives 换弹声音1, 换弹声音2 and 换弹声音3.
    /// </summary>
    static AudioClip[] Clips(string name, int count) => Enumerable.Range(1, count).Select(i => Clip<AudioClip>(name + i)).ToArray();

    static void BuildCanvas()
    {
        var canvas = Host.Prefab(Canvas);
        // The root's RectTransform has to come before any path is added, since Node reads the
        // parent's transform to give each child a RectTransform.
        canvas.AddComponent<RectTransform>();
        void Add(Type[] components, params string[] paths) { foreach (var path in paths) Path(canvas, path, components); }
        // Every input field also gets an Image, which the last step links as the field's image.
        Add(new[] { typeof(Image), typeof(InputField) }, "界面/联机界面/昵称输入", "界面/联机界面/IP输入框", "界面/联机界面/InputField",
            "聊天面板/InputField", "服主管理界面/公告输入", "服主管理界面/要踢的名字");
        Add(new[] { typeof(Button) }, "界面/联机界面/创建服务器按钮", "界面/联机界面/连接服务器按钮", "设置/断开连接", "管理", "聊天界面按钮",
            "服主管理界面/公告执行", "服主管理界面/执行");
        Add(new[] { typeof(Dropdown) }, "界面/联机界面/角色选择", "界面/联机界面/阵营选择");
        Add(new[] { typeof(Text) }, "当前人数", "公告", "聊天面板/聊天字体/聊天字体1", "雷达UI/TGP/Ping", "雷达UI/报点");
        // Five top-level lines, 聊天字体1 to 聊天字体5, apart from the single line inside 聊天面板; Program
        // reads the five for PUN scenes and the single one for 沙漠灰.
        Add(new[] { typeof(Text) }, Enumerable.Range(1, 5).Select(i => "聊天字体/聊天字体" + i).ToArray());
        Add(new[] { typeof(ETCButton) }, "聊天面板/发送按钮", "活着的UI/跳跃按钮", "活着的UI/换枪下按钮", "活着的UI/特殊攻击按钮",
            "活着的UI/换弹按钮", "活着的UI/轻重切换");
        Add(new[] { typeof(ETCTouchPad) }, "玩家滑动区域", "活着的UI/开枪按钮");
        Add(new[] { typeof(ETCJoystick) }, "玩家移动摇杆");
        foreach (var panel in new[] { "聊天面板", "服主管理界面" }) Path(canvas, panel).GetComponent<RectTransform>().pivot = new Vector2(0.5f, 10);
        // Inactive fields are included, so every InputField added above is linked to the Image on
        // its own node.
        foreach (var field in canvas.GetComponentsInChildren<InputField>(true)) field.image = field.GetComponent<Image>();
    }

    // The animation events the weapon clips hold, at fractions of the clip's length: 武器属性's handlers.
    static readonly (string clip, float at, string function)[] ClipEvents =
    {
        ("切枪动作", 0, "所有枪械_切枪声音"), ("开枪动作", 0, "所有枪械_开枪声音"), ("开枪中动作", 0, "所有枪械_开枪声音"),
        ("换弹动作", 0.2f, "所有枪械_换弹声音1"), ("换弹动作", 0.5f, "所有枪械_换弹声音2"), ("换弹动作", 0.8f, "所有枪械_换弹声音3"),
        ("换弹动作", 1, "所有枪械_换弹结束"), ("特殊攻击动作", 0, "所有枪械_特殊攻击声音"), ("特殊攻击动作", 1, "所有枪械_特殊攻击结束"),
        ("重刀动作", 0, "刀_重刀声音"), ("轻刀1动作", 0, "刀_轻刀1声音"), ("轻刀1动作", 0.8f, "轻刀1到轻刀2"),
        ("轻刀2动作", 0, "刀_轻刀2声音"), ("轻刀2动作", 1, "轻刀2结束"), ("拔雷动作", 0, "拔雷声音_"), ("拔雷动作", 1, "拔雷结束"),
        ("扔雷动作", 1, "扔雷结束"),
    };

    // The four slot [1] weapons with their clips and 武器属性; slot [0] is an unused placeholder.
    static GameObject[][] Arsenal(GameObject frame, PUN_武器综合控制 controller, PUN_武器框架系统 pun框架, 武器综合控制 older = null)
    {
        // Clips that every weapon has, ahead of its own.
        string[] basic = { "静止动作", "走路动作", "切枪动作" };
        // Each spec: name, 当前武器类型整数, 移动速度 and clip names.
        var specs = new[]
        {
            ("M4A1-玫瑰精灵", (byte)3, 400f, basic.Concat(new[] { "换弹动作", "开枪动作", "开枪中动作", "特殊攻击动作" })),
            ("沙漠之鹰", (byte)2, 450f, basic.Concat(new[] { "换弹动作", "开枪动作" })),
            ("军用手斧", (byte)4, 500f, basic.Concat(new[] { "重刀动作", "轻刀1动作", "轻刀2动作" })),
            ("红色烟雾弹", (byte)5, 480f, basic.Concat(new[] { "拔雷动作", "扔雷动作" })),
        };
        // Index i puts the spec's pair in the caller's i-th model field, 主武器模型, 副武器模型, 近身武器模型 then
        // 投掷武器模型, so M4A1-玫瑰精灵 goes first.
        return specs.Select((spec, slot) =>
        {
            var (name, type, speed, clips) = spec;
            // Placeholders are named 空位1 to 空位4 and stay hidden.
            var placeholder = Node(frame, "空位" + (slot + 1));
            placeholder.SetActive(false);
            var model = Node(frame, name, typeof(PhotonView), typeof(AudioSource), typeof(Animation), typeof(武器属性));
            var animation = model.GetComponent<Animation>();
            foreach (var clip in clips)
            {
                // 开枪动作 and 开枪中动作 last 0.1 s, matching 开枪间隔; every other clip lasts 0.5 s.
                var asset = new AnimationClip { name = clip, length = clip.StartsWith("开枪") ? 0.1f : 0.5f };
                // An event's fraction times the length gives its time: 换弹动作 at 0.2, 0.5, 0.8 and 1
                // lands at 0.1, 0.25, 0.4 and 0.5 s, the last exactly at the end, which
                // Animation.Step still sends on the frame the clip stops.
                foreach (var e in ClipEvents.Where(e => e.clip == clip)) asset.AddEvent(new AnimationEvent { time = e.at * asset.length, functionName = e.function });
                // Registered under its own name so that Animation.Play and the indexer find it by
                // that name.
                animation.AddClip(asset, clip);
            }
            // The default clip only supplies a name: on activation the Animation plays the state
            // of that name, which is the 切枪动作 added above with its events.
            animation.clip = new AnimationClip { name = "切枪动作", length = 0.5f };
            var a = model.GetComponent<武器属性>();
            // 武器综合控制 is always the PUN controller; 旧武器综合控制 is null on the PUN player and 武器框架 null
            // on the legacy one.
            a.当前武器类型整数 = type; a.武器综合控制 = controller; a.旧武器综合控制 = older; a.武器框架 = pun框架; a.武器名称 = name;
            a.移动速度 = speed; a.跳跃高度 = 300; a.开枪间隔 = 0.1f; a.开枪的声音范围 = 800;
            a.切枪速度 = a.换弹速度 = a.特殊攻击速度 = a.开枪速度 = a.开枪中速度 = 1;
            a.重刀速度 = a.轻刀1速度 = a.轻刀2速度 = a.拔雷速度 = a.扔雷速度 = 1;
            a.武器_持枪动作名称 = name + "_持枪"; a.武器_开枪作名称 = name + "_开枪";
            a.武器_换弹动作名称 = name + "_换弹"; a.武器_特殊攻击动作名称 = name + "_特殊攻击";
            a.武器声音播放器 = new[] { model.GetComponent<AudioSource>() };
            a.切枪声音 = Clip<AudioClip>("切枪声音"); a.换弹声音 = Clips("换弹声音", 3); a.开枪声音 = Clips("开枪声音", 1);
            a.特殊攻击声音 = Clips("特殊攻击声音", 1); a.特殊攻击击中墙声音 = Clips("击中墙声音", 1);
            a.重刀声音 = Clip<AudioClip>("重刀声音"); a.轻刀1声音 = Clip<AudioClip>("轻刀1声音");
            a.轻刀2声音 = Clip<AudioClip>("轻刀2声音"); a.拔雷声音 = Clip<AudioClip>("拔雷声音");
            // Only the first spec's model starts active; the others stay hidden.
            model.SetActive(slot == 0);
            return new[] { placeholder, model };
        }).ToArray();
    }

    // As the first-person ones: slot [0] unused and hidden, only the primary's [1] shown at the start.
    static GameObject[][] ThirdPerson(GameObject holder) => new[] { "主武器", "副武器", "近身武器", "投掷武器" }
        .Select((slot, i) =>
        {
            // Per slot name, e.g. 主武器, a hidden 主武器_3_0 and a 主武器_3 shown only for the first slot.
            var pair = new[] { Node(holder, slot + "_3_0"), Node(holder, slot + "_3") };
            pair[0].SetActive(false);
            pair[1].SetActive(i == 0);
            return pair;
        }).ToArray();

    /// <summary>
    /// Each read builds new sprites, so every controller given them has its own 轻 and 重 pair, in
    /// that order.
    /// </summary>
    static Sprite[] 轻重图片 => new[] { Clip<Sprite>("轻"), Clip<Sprite>("重") };

    static void BuildPunPlayer()
    {
        // References among the prefab's own objects are set directly; World.Copy maps them to the
        // matching objects of the clone when the prefab is instantiated.
        var root = Host.Prefab(PunPlayer);
        var view = root.AddComponent<PhotonView>();
        var body = root.AddComponent<CharacterController>();
        root.AddComponent<AudioSource>();
        var sync = root.AddComponent<PhotonTransformView>();
        var 移动 = root.AddComponent<PUN_玩家移动>();
        var 信息 = root.AddComponent<PUN_角色信息>();
        var 管理 = root.AddComponent<PUN_管理>();
        var 禁用 = root.AddComponent<PUN_禁用>();
        var 滑动 = root.AddComponent<PUN_滑动>();
        var camera = Node(root, "主摄像机", typeof(Camera), typeof(AudioListener));
        var weaponCamera = Node(camera, "武器摄像机", typeof(Camera));
        // The frame carries both 框架 and 控制, and Arsenal points every weapon's 武器属性 back at them.
        var frame = Node(weaponCamera, "武器框架", typeof(PhotonView), typeof(AudioSource), typeof(PUN_武器框架系统), typeof(PUN_武器综合控制));
        var 框架 = frame.GetComponent<PUN_武器框架系统>();
        var 控制 = frame.GetComponent<PUN_武器综合控制>();
        var models = Arsenal(frame, 控制, 框架);
        (框架.主武器模型, 框架.副武器模型, 框架.近身武器模型, 框架.投掷武器模型) = (models[0], models[1], models[2], models[3]);
        var model = Node(root, "人物模型", typeof(Animator));
        var third = Node(model, "第三人称武器", typeof(PUN_第三人称武器)).GetComponent<PUN_第三人称武器>();
        var thirds = ThirdPerson(third.gameObject);
        (third.主武器模型_3, third.副武器模型_3, third.近身武器模型_3, third.投掷武器模型_3) = (thirds[0], thirds[1], thirds[2], thirds[3]);
        third._1框架 = 框架;
        third.右手位置 = Node(model, "右手").transform;
        // Same hand offset as on the legacy player.
        third.右手位置.localPosition = new Vector3(0.3f, 1.2f, 0.2f);

        控制.武器框架 = 框架; 控制.移动 = 移动; 控制.人物动画 = model.GetComponent<Animator>();
        控制.武器声音 = frame.GetComponent<AudioSource>(); 控制.轻重图片 = 轻重图片;

        移动.玩家胶囊体 = body; 移动.人物动画 = model.GetComponent<Animator>();
        移动.翅膀动画 = Node(model, "翅膀", typeof(Animator)).GetComponent<Animator>();
        移动.人物下半身 = Node(model, "下半身").transform;
        移动.玩家加速度 = 50; 移动.玩家减速度 = 0.8f; 移动.重力 = 10;
        移动.unity同步 = view; 移动.m_TransformView = sync;
        移动.木头脚步声 = Clips("木头脚步声", 5); 移动.水脚步声 = Clips("水脚步声", 5);
        移动.跳跃Down = Clip<AudioClip>("跳跃Down"); 移动.跳跃Up = Clip<AudioClip>("跳跃Up");

        信息.聊天字体 = new Text[5]; 信息.点位置倍数 = 1; 信息.移动 = 移动;
        // Index 0 is named 辅助, the rest 辅助1 to 辅助3; all start hidden.
        var helpers = Enumerable.Range(0, 4).Select(i => Node(root, "辅助" + (i == 0 ? "" : i.ToString()))).ToArray();
        foreach (var helper in helpers) helper.SetActive(false);
        (信息.辅助, 信息.辅助1, 信息.辅助2, 信息.辅助3) = (helpers[0], helpers[1], helpers[2], helpers[3]);
        信息.名字的lookla = Node(root, "名字", typeof(TextMesh)).GetComponent<TextMesh>();
        信息.玩家属性UI = Node(root, "玩家属性UI");

        管理.踢出 = Node(信息.玩家属性UI, "踢出", typeof(Button)).GetComponent<Button>();
        // A persistent listener, so it is part of the event's serialized state, which World.Copy
        // passes through CopyPersistent with the clone map.
        UnityEventTools.AddPersistentListener(管理.踢出.onClick, 管理.踢出函数);
        管理.踢出ZT = Node(信息.玩家属性UI, "踢出ZT", typeof(Text)).GetComponent<Text>();

        禁用.场景摄像机 = camera.GetComponent<Camera>(); 禁用.武器摄像机 = weaponCamera.GetComponent<Camera>();
        禁用.小地图摄像机 = Node(root, "小地图摄像机", typeof(Camera));
        禁用.第三人称模型 = model; 禁用.武器框架 = 框架; 禁用.第三人称武器 = third;
        禁用.听力 = camera.GetComponent<AudioListener>();
        // 音效 is the node, 歌 its AudioSource.
        禁用.音效 = Node(root, "音效", typeof(AudioSource)); 禁用.歌 = 禁用.音效.GetComponent<AudioSource>();

        滑动.玩家 = root.transform; 滑动.玩家滑动区域滑动速度 = 50; 滑动.unity同步 = view;
        滑动.主摄像机 = camera.transform; 滑动.人物腰部 = Node(model, "腰部").transform; 滑动.人物腿 = Node(model, "腿").transform;
    }

    static void BuildPlayer()
    {
        var root = Host.Prefab(Player);
        root.AddComponent<NetworkView>();
        var body = root.AddComponent<CharacterController>();
        var 移动 = root.AddComponent<玩家移动>();
        var 滑动 = root.AddComponent<滑动控制视角>();
        var 信息 = root.AddComponent<每个玩家的信息>();
        var 禁用 = root.AddComponent<用来禁用其他玩家属性>();
        var 角色 = root.AddComponent<角色系统>();
        var camera = Node(root, "主摄像机", typeof(Camera), typeof(AudioListener));
        var weaponCamera = Node(camera, "武器摄像机", typeof(Camera));
        // The legacy frame holds a PUN_武器综合控制 as well; it is disabled, so its Start and Update
        // never run, but it still serves as each weapon's 武器综合控制.
        var frame = Node(weaponCamera, "武器框架", typeof(NetworkView), typeof(AudioSource), typeof(武器框架系统), typeof(武器综合控制), typeof(PUN_武器综合控制));
        var 框架 = frame.GetComponent<武器框架系统>();
        var 控制 = frame.GetComponent<武器综合控制>();
        var pun控制 = frame.GetComponent<PUN_武器综合控制>();
        pun控制.enabled = false; pun控制.轻重图片 = 轻重图片;
        // Legacy weapons get 武器框架 null and the legacy controller as 旧武器综合控制.
        var models = Arsenal(frame, pun控制, null, 控制);
        (框架.主武器模型, 框架.副武器模型, 框架.近身武器模型, 框架.投掷武器模型) = (models[0], models[1], models[2], models[3]);
        var model = Node(root, "人物模型", typeof(Animator));
        框架.人物动画 = model.GetComponent<Animator>(); 框架.禁用 = 禁用; 框架.武器综合 = 控制;
        控制.武器框架 = 框架; 控制.移动 = 移动; 控制.人物动画 = model.GetComponent<Animator>();
        控制.武器声音 = frame.GetComponent<AudioSource>(); 控制.轻重图片 = 轻重图片;

        var third = Node(model, "第三人称武器", typeof(第三人称武器)).GetComponent<第三人称武器>();
        var thirds = ThirdPerson(third.gameObject);
        (third.主武器模型_3, third.副武器模型_3, third.近身武器模型_3, third.投掷武器模型_3) = (thirds[0], thirds[1], thirds[2], thirds[3]);
        third._1框架 = 框架;
        third.右手位置 = Node(model, "右手").transform;
        third.右手位置.localPosition = new Vector3(0.3f, 1.2f, 0.2f);

        移动.玩家胶囊体 = body; 移动.人物动画 = model.GetComponent<Animator>(); 移动.人物下半身 = Node(model, "下半身").transform;
        移动.玩家加速度 = 50; 移动.玩家减速度 = 0.8f; 移动.重力 = 10; 移动.武器框架 = 框架;
        滑动.玩家 = root.transform; 滑动.玩家滑动区域滑动速度 = 50; 滑动.主摄像机 = camera.transform;
        滑动.人物腰部 = Node(model, "腰部").transform; 滑动.人物腿 = Node(model, "腿").transform;
        信息.玩家名称字体 = Node(root, "名字", typeof(TextMesh)).GetComponent<TextMesh>();

        禁用.第三人称模型 = model; 禁用.武器框架 = frame; 禁用.场景摄像机 = camera.GetComponent<Camera>();
        禁用.武器摄像机 = weaponCamera.GetComponent<Camera>(); 禁用.听力 = camera.GetComponent<AudioListener>();
        禁用.第三人称武器 = third; 禁用.第三角色 = 角色;

        角色.身体 = Clip<Material>("身体"); 角色.脸 = Clip<Material>("脸");
        // Four blank textures, 身体0, 脸0, 身体1 and 脸1, in that order.
        角色.零_贴图 = new[] { "身体0", "脸0", "身体1", "脸1" }.Select(Clip<Texture>).ToArray();
        角色.零_模型 = new[] { Node(model, "零_模型0"), Node(model, "零_模型1") };
    }

    static void 说明界面Scene()
    {
        var a = new GameObject("A");
        var b = new GameObject("B");
        // C is a UI scroll view whose vertical scrollbar starts at value 1.
        var c = new GameObject("C", typeof(RectTransform), typeof(ScrollRect)).GetComponent<ScrollRect>();
        c.verticalScrollbar = Node(c.gameObject, "Scrollbar Vertical", typeof(Scrollbar)).GetComponent<Scrollbar>();
        c.verticalScrollbar.value = 1;
        var screen = new GameObject("说明界面").AddComponent<说明界面>();
        (screen.A, screen.B, screen.C) = (a, b, c);
        // Both buttons are roots found by name; Program taps 进入游戏 through GameObject.Find.
        UnityEventTools.AddPersistentListener(new GameObject("进入游戏", typeof(Button)).GetComponent<Button>().onClick, screen.进入游戏);
        UnityEventTools.AddPersistentListener(new GameObject("退出游戏", typeof(Button)).GetComponent<Button>().onClick, screen.退出游戏);
    }

    static void 新年广场Scene()
    {
        // The canvas is instantiated while the scene loads, so its scripts wait to Awake until the
        // builder returns, and its root gets "(Clone)" in its name, which the local Ui relies on.
        UnityEngine.Object.Instantiate((GameObject)Resources.Load(Canvas));
        GameObject Ui(string path) => GameObject.Find(Canvas + "(Clone)/" + path);
        var 连接 = new GameObject("Pun连接").AddComponent<Pun连接>();
        连接.状态 = new GameObject("状态", typeof(Text)).GetComponent<Text>();
        连接.时间 = new GameObject("时间", typeof(Text)).GetComponent<Text>();
        // The prefab itself, not an instance.
        连接.玩家预物体 = (GameObject)Resources.Load(PunPlayer);
        连接.当舞射线机的时候 = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        连接.界面 = Ui("界面");
        连接.管理按钮 = Ui("管理").GetComponent<RectTransform>();
        UnityEventTools.AddPersistentListener(new GameObject("二维码按钮", typeof(Button)).GetComponent<Button>().onClick, 连接.进入二维码);
        连接.赞助界面 = new GameObject("赞助界面");
        UnityEventTools.AddPersistentListener(Node(连接.赞助界面, "关闭按钮", typeof(Button)).GetComponent<Button>().onClick, 连接.关闭二维码);
        // The panel and its close button start hidden.
        连接.赞助界面.SetActive(false);

        var 雷达 = new GameObject("雷达").AddComponent<PUN_雷达旋转>();
        雷达.减速倍率 = 10; 雷达.chumoban = Ui("玩家滑动区域").GetComponent<ETCTouchPad>(); 雷达.leidaui = Ui("雷达UI/TGP").transform;
        // Two areas, 水下 and 广场, write to the one shared 报点 Text.
        foreach (var area in new[] { "水下", "广场" })
            new GameObject(area).AddComponent<PUN_雷达报点>().报点字体 = Ui("雷达UI/报点").GetComponent<Text>();

        var 地图 = new GameObject("地图").AddComponent<地图>();
        // A string listener: a click calls 创建地图函数 with "说明界面".
        UnityEventTools.AddStringPersistentListener(Node(地图.gameObject, "地图按钮", typeof(Button)).GetComponent<Button>().onClick, 地图.创建地图函数, "说明界面");
    }

    static void 沙漠灰Scene()
    {
        var 服务器脚本 = new GameObject("服务器脚本", typeof(NetworkView)).AddComponent<服务器>();
        // Prefabs, not instances: this builder adds no canvas or player itself.
        服务器脚本.要加载的本地的东西001 = (GameObject)Resources.Load(Canvas);
        服务器脚本.玩家预物体 = (GameObject)Resources.Load(Player);
        // The spawn point 出生点001 is only an empty object at (12, 0.5, -30).
        new GameObject("出生点001").transform.position = new Vector3(12, 0.5f, -30);
    }
}
