/*
 * Holds one weapon's tuning values, animation names and sound clips, and receives the animation
 * events its animations fire. Events that end a reload, a special attack or a knife or grenade
 * phase set or clear flags on the PUN weapon controller, and copy them to the old controller when
 * one is assigned. Sound events for shooting, reloading and knife swings act only on the owning
 * client, which sends 同步音频 with a method-name string to every client in the room; each receiver
 * maps that string to a clip and plays it on the first audio source. The switch and grenade-draw
 * sounds play locally with no networking.
 */
using UnityEngine;

public class 武器属性 : MonoBehaviour {
	
	PhotonView _networkView;
	AudioClip 音频;


    public byte 当前武器类型整数;
	public PUN_武器综合控制 武器综合控制;
	public 武器综合控制 旧武器综合控制; //老版游戏(沙漠灰)的武器综合控制，下面的动画事件同样设置它的标志
	public PUN_武器框架系统 武器框架;

	 public string 武器名称;
	public float 移动速度;
	public float 跳跃高度;

	//武器综合信息,可在unity游戏中随意更改属性
	public float 切枪速度;
	public float 换弹速度;
	public float 特殊攻击速度;
	

	public float 开枪间隔;
	public float 开枪速度;
    public float 开枪中速度;
    public float 开枪的声音范围;

	//下面是和攻击判定框发生碰撞的武器
	public float 重刀速度;
	public float 轻刀1速度;
	public float 轻刀2速度;
	//下面是雷的武器
	public float 拔雷速度;
	public float 扔雷速度;



	//武器对应的动画名称
	public string 武器_持枪动作名称;
	public string 武器_开枪作名称;
	public string 武器_换弹动作名称;
	public string 武器_特殊攻击动作名称;
	
	
	//武器的音效
	public AudioSource[] 武器声音播放器;
	public AudioClip 切枪声音;
	public AudioClip[] 换弹声音;
	public AudioClip[] 开枪声音;
	public AudioClip[] 特殊攻击声音;
	public AudioClip[] 特殊攻击击中墙声音;
	public AudioClip 重刀声音;
	public AudioClip 轻刀1声音;
	public AudioClip 轻刀2声音;
    public AudioClip 拔雷声音;
	// Use this for initialization
	void Awake () 
	{
        // Awake writes flags through 武器综合控制, so that reference must be set in the inspector before
        // the object loads, or these lines throw.
        _networkView = GetComponent<PhotonView>();
        //每把枪开始时的初始化

        //加载时候，将触发换弹设为false

        

        武器综合控制.触发换弹 = false;
		//在不同武器框架下能不能特殊攻击(在换弹动作时，這个类的特殊攻击要改成false，否则点触发特殊攻击鈕會卡在下面那裡的播放攻击音效那裡)
		武器综合控制.触发特殊攻击 = false;
		武器综合控制.是否进入轻刀2= false;



	}
	
	// Update is called once per frame
	void Update () {
        //枪的声音比较远
        武器声音播放器[0].maxDistance =开枪的声音范围;

	}

    /// <summary>
    /// Plays on this client only, with no RPC.
    /// </summary>
    public void 所有枪械_切枪声音() //枪械切枪声
    {
        武器声音播放器[0].clip = 切枪声音;
        武器声音播放器[0].Play();
    }
    public void 所有枪械_换弹声音1() //枪械换弹声音
    {
        // Only the owner broadcasts, so each client hears the sound once instead of once per copy
        // that fires the event; PhotonTargets.All includes the sender, which plays it through the
        // same RPC.
        if (_networkView.isMine )
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "所有枪械_换弹声音1()");
        }
    }
    public void 所有枪械_换弹声音2() //枪械换弹声音
    {
        if (_networkView.isMine)
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "所有枪械_换弹声音2()");
        }
    }
    public void 所有枪械_换弹声音3() //枪械换弹声音
    {
        if (_networkView.isMine)
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "所有枪械_换弹声音3()");
        }
    }
    public void 所有枪械_换弹结束()
    {
        // Both controllers get the flag so either game mode sees the reload end; the old
        // controller is optional and skipped when null.
        武器综合控制.触发换弹 = false; //枪械退弹完毕，不能再这样下去
        if (旧武器综合控制 != null) 旧武器综合控制.触发换弹 = false;
    }
    public void 所有枪械_特殊攻击声音() //枪械特殊攻击声音
    {
        if (_networkView.isMine)
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "所有枪械_特殊攻击声音()");
        }
    }
    public void 所有枪械_特殊攻击结束()
    {
        武器综合控制.触发特殊攻击 = false;
        if (旧武器综合控制 != null) 旧武器综合控制.触发特殊攻击 = false;
    }
    public void 所有枪械_开枪声音() //枪械开枪声音
    {
        if (_networkView.isMine) {
            _networkView.RPC("同步音频", PhotonTargets.All, "所有枪械_开枪声音()");
        }
    }

	public void  轻刀1到轻刀2 ()
	{
		// Opens the window for chaining into the second light swing; 轻刀2结束 closes it.
		武器综合控制.是否进入轻刀2= true;
		if (旧武器综合控制 != null) 旧武器综合控制.是否进入轻刀2 = true;
	}
	public void 轻刀2结束() //刀攻击动作结束
	{
		武器综合控制.是否进入轻刀2= false;
		if (旧武器综合控制 != null) 旧武器综合控制.是否进入轻刀2 = false;
	}
	public void 刀_重刀声音() //刀举办动作声音
    {
        if (_networkView.isMine)
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "刀_重刀声音()");
        }
    }
    public void 刀_轻刀1声音() //刀攻击动作
    {
        if (_networkView.isMine)
        {
            _networkView.RPC("同步音频", PhotonTargets.All, "刀_轻刀1声音()");
        }
    }
	public void 刀_轻刀2声音() //刀攻击动作
	{
		if (_networkView.isMine)
		{
			_networkView.RPC("同步音频", PhotonTargets.All, "刀_轻刀2声音()");

		}
	}
	 public void 拔雷声音_()
    {
        武器声音播放器[0].clip = 拔雷声音;
        武器声音播放器[0].Play();
    }
	public void 拔雷结束() //拔雷动作结束
	{
		// Grenade flow: the end of the draw sets 是否进入扔雷 true and the end of the throw sets it
		// false.
		武器综合控制.是否进入扔雷 = true;
		if (旧武器综合控制 != null) 旧武器综合控制.是否进入扔雷 = true;
	}
	public void 扔雷结束()
	{
		武器综合控制.是否进入扔雷 = false;
		if (旧武器综合控制 != null) 旧武器综合控制.是否进入扔雷 = false;
	}
    [PunRPC]
    void 同步音频(string 同步音频方法的名字)
    {
        // The string must match exactly, trailing parentheses included, and an unknown name plays
        // nothing; the indices need at least one clip in 开枪声音 and 特殊攻击声音 and three in 换弹声音.
        if (同步音频方法的名字 == "所有枪械_开枪声音()")
        {
            武器声音播放器[0].clip = 开枪声音[0];
            武器声音播放器[0].Play();
        }
        else if (同步音频方法的名字 == "所有枪械_特殊攻击声音()")
        {
            武器声音播放器[0].clip = 特殊攻击声音[0];
            武器声音播放器[0].Play();
        }
        else if (同步音频方法的名字 == "所有枪械_换弹声音1()")
        {
            武器声音播放器[0].clip = 换弹声音[0];
            武器声音播放器[0].Play();
        }
        else if (同步音频方法的名字 == "所有枪械_换弹声音2()")
        {
            武器声音播放器[0].clip = 换弹声音[1];
            武器声音播放器[0].Play();
        }
        else if (同步音频方法的名字 == "所有枪械_换弹声音3()")
        {
            武器声音播放器[0].clip = 换弹声音[2];
            武器声音播放器[0].Play();

        }
        else if (同步音频方法的名字 == "刀_重刀声音()")
        {
            武器声音播放器[0].clip = 重刀声音;
            武器声音播放器[0].Play();

        }
        else if (同步音频方法的名字 == "刀_轻刀1声音()")
        {
            武器声音播放器[0].clip = 轻刀1声音;
            武器声音播放器[0].Play();
        }
        else if (同步音频方法的名字 == "刀_轻刀2声音()")
        {
            武器声音播放器[0].clip = 轻刀2声音;
            武器声音播放器[0].Play();
        }

    }
   



}
