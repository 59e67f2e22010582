/*
 * Drives the first-person weapon animations and the third-person holding poses for whichever
 * weapon the player holds, and feeds that weapon's movement speed and jump height to 移动. Touch
 * buttons set flags (是否在开枪, 触发换弹, 触发特殊攻击, 轻重byte). Each Update reloads 属性 and 武器动画 from the
 * current slot's model in 武器框架, then dispatches on 武器框架.当前武器名称 to a routine that reads those flags
 * and picks a clip. On the owning client a clip is started through RPCs, and on other copies it
 * plays directly. A name with no matching case runs no routine that frame.
 */
using UnityEngine;

public class PUN_武器综合控制 : MonoBehaviour
{
    public PUN_武器框架系统 武器框架;                //武器框架
    public string 当前武器名称_框架获取;             //给别人的武器框架脚本获取自己当前拿的武器名称
    public PUN_玩家移动 移动;                        //玩家移动
    public bool 是否同步播放动画;                      //是否同步播放动画

    public Animator 人物动画;           //第三人称角色动画  给武器播放持枪的角色动作用的 
    public AudioSource 武器声音;        //播放武器声音


    private ETCButton 换子弹按钮;       //换子弹按钮

    private ETCButton 特殊攻击动作;     //给部分可以做特殊攻击的武器做的

    private ETCButton 轻重切换;       //军用手斧的轻刀和重刀切换

    public Sprite[] 轻重图片;

    private ETCTouchPad 开枪按钮;       //开枪按钮


    /// <summary>
    /// Refreshed every Update by 武器属性与动画获取. It supplies clip speeds, pose names, the fire interval
    /// and the movement values.
    /// </summary>
    private 武器属性 属性;           //获取当前拿的武器上的属性

    private Animation 武器动画;             //获取当前拿的武器的动画


    private AnimationEvent 武器帧事件;



    private ETCJoystick 玩家摇杆;       //玩家移动路径



    private PhotonView 同步;     //PHOTONNETWORK

    /// <summary>
    /// Set by the fire touchpad's touch start and cleared on touch up. The weapon routines read it
    /// every frame.
    /// </summary>
    public bool 是否在开枪;          //判断是否在开枪  用于各种动作播放基本判断

    public bool 触发换弹;            //判断是否触发换弹

    public bool 触发特殊攻击;        //判断是否触发特殊攻击

    public bool 是否进入轻刀2;          //判断是否进入3连轻刀

    public bool 是否进入扔雷;           //判断是否进入扔雷

    /// <summary>
    /// Frames fire has been held. Values up to 2 play 开枪动作, higher values play 开枪中动作. It stops at
    /// 255, so a long hold keeps 开枪中动作.
    /// </summary>
    private byte 时间_开枪时间byte;      //判断开枪时长

    /// <summary>
    /// Seconds left before the next shot may start. It keeps falling below zero while fire is not
    /// held, so the first press after a pause fires at once. Every weapon routine shares it.
    /// </summary>
    private float 时间_开枪间隔;         //判断开枪间隔

    /// <summary>
    /// Frames since fire was released, stopping at 51. Starting at 6 keeps the release replay in
    /// 玫瑰精灵 from firing at spawn.
    /// </summary>
    private int 时间_开枪后摇 = 6;      //判断开枪后摇



    /// <summary>
    /// 0 selects light swings and 1 selects heavy swings for 军用手斧. It only ever toggles between
    /// these two values.
    /// </summary>
    private byte 轻重byte;              //判断当前在轻刀还是在重刀









    /// <summary>
    /// Every copy of the player hooks the same on-screen buttons. Each lookup throws if its path is
    /// missing when Awake runs.
    /// </summary>
    private void Awake()
    {
        开枪按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/开枪按钮").GetComponent<ETCTouchPad>();
        this.开枪按钮.onTouchStart.AddListener(this.开枪调用Down);
        this.开枪按钮.onTouchUp.AddListener(this.开枪调用Up);

        特殊攻击动作 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/特殊攻击按钮").GetComponent<ETCButton>();
        this.特殊攻击动作.onDown.AddListener(this.特殊攻击调用);

        换子弹按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/换弹按钮").GetComponent<ETCButton>();
        this.换子弹按钮.onDown.AddListener(this.换弹调用);

        玩家摇杆 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家移动摇杆").GetComponent<ETCJoystick>();

        同步 = GetComponent<PhotonView>();

        轻重切换 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/轻重切换").GetComponent<ETCButton>();
        this.轻重切换.onDown.AddListener(this.轻重切换_);

    }




    private void 开枪调用Down()
    {
        是否在开枪 = true;
    }

    private void 开枪调用Up()
    {
        是否在开枪 = false;
    }

    private void 换弹调用()
    {
        触发换弹 = true;
    }

    /// <summary>
    /// Clearing 触发换弹 here makes a special attack cancel a pending reload request.
    /// </summary>
    private void 特殊攻击调用()
    {
        触发特殊攻击 = true;
        触发换弹 = false;
    }


    private void 轻重切换_()
    {
        // Trace: 0 becomes 1 and shows 轻重图片[1]; 1 becomes 2, wraps to 0 and shows 轻重图片[0]. 轻重图片
        // needs at least two sprites.
        轻重byte += 1;
        if (轻重byte == 2)
        {
            轻重byte = 0;
        }
        print(轻重byte);
        if (轻重byte == 0)
        {
            轻重切换.normalSprite = 轻重图片[0];
            轻重切换.pressedSprite = 轻重图片[0];
        }
        else if (轻重byte == 1)
        {
            轻重切换.normalSprite = 轻重图片[1];
            轻重切换.pressedSprite = 轻重图片[1];
        }
    }








    //获取武器属性与动画-用过武器属性里面的动画名字-来判断播放
    private void 武器属性与动画获取()
    {
        // For a slot outside 1..4, 属性 keeps its previous value. It is null before the first
        // assignment, and the GetComponent below then throws.
        if (武器框架.武器整数类型 == 1)
        {
            属性 = 武器框架.主武器模型[1].GetComponent<武器属性>();

        }
        else if (武器框架.武器整数类型 == 2)
        {
            属性 = 武器框架.副武器模型[1].GetComponent<武器属性>();

        }

        if (武器框架.武器整数类型 == 3)
        {
            属性 = 武器框架.近身武器模型[1].GetComponent<武器属性>();

        }
        if (武器框架.武器整数类型 == 4)
        {
            属性 = 武器框架.投掷武器模型[1].GetComponent<武器属性>();

        }
        // GetComponent returns null if 属性's GameObject has no legacy Animation component, and the
        // weapon routines then throw on first use.
        武器动画 = 属性.GetComponent<Animation>();

    }





 


    //用来判断当前拿的是什么武器-同时调用脚本-用来播放武器动画-和切枪的时候角色动画
    private void 当前拿的武器判断()
    {
        // Each routine also checks the slot, so it does nothing while the name and slot disagree.
        // This happens, for example, between a slot change and the arrival of the 同步武器名称 RPC.
        switch (武器框架.当前武器名称)
        {
            case "M4A1-玫瑰精灵":
                玫瑰精灵();
            break;
            case "沙漠之鹰":
                沙漠之鹰();
			break;
			case "军用手斧":
				军用手斧();
			break;
			case "红色烟雾弹":
				红色烟雾弹();
            break;
            
        }

    }




    /// <summary>
    /// Runs on every copy of the player, not only the owner.
    /// </summary>
    void Update()
    {

		//同步用来判断是否同步角色动画 用在需要播放角色动画的地方
        if (!同步.isMine)
        {
            // 是否同步播放动画 simply mirrors ownership and is recomputed every frame.
            是否同步播放动画 = false;
        }
        else if (同步.isMine)
        {
            是否同步播放动画 = true;
        }

        // Attributes must be fetched before dispatch, because every weapon routine and the
        // movement copy below read 属性 and 武器动画.
        this.武器属性与动画获取();

        this.当前拿的武器判断();


        //获取武器属性刷新移动速度 与跳跃高度
        if (!移动.是否禁止玩家移动)
        {
            // While 是否禁止玩家移动 is true, speed and jump height keep whatever 移动 already holds.
            移动.玩家行走速度 = 属性.移动速度;
        }


        if (!移动.是否禁止玩家移动)
        {
            移动.跳跃高度 = 属性.跳跃高度;
        }


    }




    void 玫瑰精灵()
    {
        // Runs only while slot 1 is selected. Each frame it reapplies clip speeds, sends
        // third-person poses, then requests first-person clips from the flags.
        if (武器框架.武器整数类型 == 1)
        {

            // With WrapMode.Once a finished clip stops, which lets the !isPlaying check further
            // down fall back to 静止动作.
            武器动画.wrapMode = WrapMode.Once;

            武器动画["静止动作"].speed = 3;
            武器动画["走路动作"].speed = 3;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["换弹动作"].speed = 属性.换弹速度;
            武器动画["开枪动作"].speed = 属性.开枪速度;
            // The same 当前武器类型整数 value gates the special attack further down.
            if (属性.当前武器类型整数 == 3)
            {
                武器动画["特殊攻击动作"].speed = 属性.特殊攻击速度;
            }
            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].speed = 属性.开枪中速度;
            }


            武器动画["开枪动作"].wrapMode = WrapMode.Clamp;
            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].wrapMode = WrapMode.Loop;
            }



            // A running special attack cancels a queued reload. A running 开枪动作 cancels both a
            // queued reload and a queued special attack.
            if (武器动画.IsPlaying("特殊攻击动作"))
            {

                触发换弹 = false;
            }
            if (武器动画.IsPlaying("开枪动作"))
            {

                触发换弹 = false;
                触发特殊攻击 = false;
            }



            // On the owner these RPCs go out every frame the matching clip plays, and each one
            // sets the Animator state on layer 1 on all clients.
            if (是否同步播放动画 && 武器动画.IsPlaying("切枪动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }
            if (是否同步播放动画 && 武器动画.IsPlaying("换弹动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_换弹动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("特殊攻击动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_特殊攻击动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("静止动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }
            // The timer is checked before it is decremented below, so this fires on the frame the
            // timer is about to run out. With 开枪间隔 0.1 and 0.016 s frames, it fires about once per
            // 0.1 s while fire is held.
            if (是否同步播放动画 && 是否在开枪 && 时间_开枪间隔 <= Time.deltaTime)
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_开枪作名称, 1);

            }




            // No first-person clip is requested below while 切枪动作 plays, so walk, reload and fire
            // clips never cut the switch clip short.
            if (!武器动画.IsPlaying("切枪动作"))
            {
                // Moving on the ground plays 走路动作 and moving in the air plays 静止动作. Either one
                // plays only when no reload, fire or special clip is running.
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("换弹动作") && (!武器动画.IsPlaying("开枪中动作")) && (!武器动画.IsPlaying("开枪动作")) && (!武器动画.IsPlaying("特殊攻击动作")))
                    {
                        if (移动.玩家胶囊体.isGrounded)
                        {
                            if (!武器动画.IsPlaying("开枪动作"))
                            {
                                // Non-owner copies play the clip directly. The owner sends it to
                                // all clients, and 第一人称武器动画同步 plays it only on the copy where
                                // 同步.isMine holds.
                                if (!是否同步播放动画)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画)
                                {
                                    同步.RPC("第一人称武器动画同步", PhotonTargets.All, "走路动作");

                                }
                            }
                        }
                        else
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");

                            }
                        }
                    }
                }



                // This file clears 触发换弹 only when a fire or special clip plays or the special
                // button is pressed, so the request repeats each frame. Play on a clip that is
                // already playing does not rewind it, so one reload keeps running.
                if (触发换弹 && !武器动画.IsPlaying("特殊攻击动作") && !武器动画.IsPlaying("开枪动作") && !武器动画.IsPlaying("开枪中动作"))
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("换弹动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "换弹动作");
                    }
                }

                // The timer only counts down outside reload and special clips, so those clips
                // pause the fire cadence.
                if (!武器动画.IsPlaying("换弹动作") && !武器动画.IsPlaying("特殊攻击动作"))
                {
                    时间_开枪间隔 -= Time.deltaTime;
                    if (是否在开枪 && 时间_开枪间隔 <= 0)
                    {
                        时间_开枪间隔 = 属性.开枪间隔;
                    }
                }



                if (!武器动画.IsPlaying("换弹动作") && !武器动画.IsPlaying("特殊攻击动作"))
                {
                    if (!是否在开枪)
                    {


                        // After release the counter climbs from 0 and stops at 51. On the frame it
                        // reaches 1, 开枪动作 plays once more.
                        if (时间_开枪后摇 <= 50)
                        {

                            时间_开枪后摇 += 1;
                        }
                        if (时间_开枪后摇 == 1)
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("开枪动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "开枪动作");
                            }
                        }


                    }
                    if (是否在开枪)
                    {
                        时间_开枪后摇 = 0;
                        // The cap keeps the byte from wrapping to 0, which would restart 开枪动作
                        // during a long hold.
                        if (时间_开枪时间byte < 255) 时间_开枪时间byte += 1;
                        if (时间_开枪时间byte <= 2)
                        {

                            if (!是否同步播放动画)
                            {
                                武器动画.Play("开枪动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "开枪动作");

                            }
                        }
                        else if (时间_开枪时间byte >= 1)
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("开枪中动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "开枪中动作");

                            }
                        }

                    }
                    else if (!是否在开枪)
                    {
                        // Resetting on release makes the next press start with 开枪动作 again.
                        时间_开枪时间byte = 0;

                    }

                }
                if (!武器动画.isPlaying)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                    }
                }

                // 触发特殊攻击 stays set until the clip's end event (武器属性.所有枪械_特殊攻击结束) or a playing
                // 开枪动作 clears it, so this requests the clip every frame until then.
                if (属性.当前武器类型整数 == 3 && 触发特殊攻击)
                {


                    if (!是否同步播放动画)
                    {
                        武器动画.Play("特殊攻击动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "特殊攻击动作");
                    }

                }
            }


        }
    }




    void 沙漠之鹰()
    {
        // Follows the same steps as 玫瑰精灵 for slot 2, with three differences. The special attack is
        // gated on 当前武器类型整数 7, the fire pose is sent while 开枪动作 plays, and each shot is one 开枪动作
        // started when the interval runs out.
        if (武器框架.武器整数类型 == 2)
        {

            武器动画.wrapMode = WrapMode.Once;

            武器动画["静止动作"].speed = 3;
            武器动画["走路动作"].speed = 3;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["换弹动作"].speed = 属性.换弹速度;
            武器动画["开枪动作"].speed = 属性.开枪速度;
            if (属性.当前武器类型整数 == 7)
            {
                武器动画["特殊攻击动作"].speed = 属性.特殊攻击速度;
            }
            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].speed = 属性.开枪中速度;
            }


            武器动画["开枪动作"].wrapMode = WrapMode.Clamp;
            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].wrapMode = WrapMode.Loop;
            }





            if (是否同步播放动画 && 武器动画.IsPlaying("切枪动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }
            if (是否同步播放动画 && 武器动画.IsPlaying("换弹动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_换弹动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("特殊攻击动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_特殊攻击动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("静止动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }
            if (是否同步播放动画 && 武器动画.IsPlaying("开枪动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_开枪作名称, 1);

            }




            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("换弹动作") && (!武器动画.IsPlaying("开枪中动作")) && (!武器动画.IsPlaying("开枪动作")) && (!武器动画.IsPlaying("特殊攻击动作")))
                    {
                        if (移动.玩家胶囊体.isGrounded)
                        {
                            if (!武器动画.IsPlaying("开枪动作"))
                            {
                                if (!是否同步播放动画)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画)
                                {
                                    同步.RPC("第一人称武器动画同步", PhotonTargets.All, "走路动作");
                                }
                            }
                        }
                        else
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                            }
                        }
                    }
                }



                if (触发换弹 && !武器动画.IsPlaying("特殊攻击动作") && !武器动画.IsPlaying("开枪动作") && !武器动画.IsPlaying("开枪中动作"))
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("换弹动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "换弹动作");
                    }
                }

                if (!武器动画.IsPlaying("换弹动作") && !武器动画.IsPlaying("特殊攻击动作"))
                {
                    时间_开枪间隔 -= Time.deltaTime;
                    // Trace: with 开枪间隔 0.5, a press after a pause finds the timer at or below 0,
                    // resets it to 0.5 and plays 开枪动作. Holding fire then fires again after each
                    // 0.5 s of counted time.
                    if (是否在开枪 && 时间_开枪间隔 <= 0)
                    {
                        时间_开枪间隔 = 属性.开枪间隔;
                        if (!是否同步播放动画)
                        {
                            武器动画.Play("开枪动作");
                        }
                        else if (是否同步播放动画)
                        {
                            同步.RPC("第一人称武器动画同步", PhotonTargets.All, "开枪动作");
                        }
                    }




                }

                if (!武器动画.isPlaying)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                    }
                }

                // Unlike 玫瑰精灵, this routine never clears 触发换弹 or 触发特殊攻击 itself, so the special
                // clip is requested every frame while the flag stays set.
                if (属性.当前武器类型整数 == 7 && 触发特殊攻击)
                {


                    if (!是否同步播放动画)
                    {
                        武器动画.Play("特殊攻击动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "特殊攻击动作");
                    }

                }
            }


        }
    }




    void 军用手斧()
    {
        // Melee routine for slot 3. While fire is held, 轻重byte chooses heavy or light swings, and
        // 是否进入轻刀2 switches to the second light swing.
        if (武器框架.武器整数类型 == 3)
        {

            武器动画.wrapMode = WrapMode.Once;

            武器动画["静止动作"].speed = 3;
            武器动画["走路动作"].speed = 3;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["重刀动作"].speed = 属性.重刀速度;
            武器动画["轻刀1动作"].speed = 属性.轻刀1速度;
            武器动画["轻刀2动作"].speed = 属性.轻刀2速度;




            if (是否同步播放动画 && 武器动画.IsPlaying("切枪动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }
            // This routine reuses the gun-named pose fields of 属性. 重刀动作 sends the fire pose name,
            // 轻刀1动作 the reload pose name and 轻刀2动作 the special pose name.
            if (是否同步播放动画 && 武器动画.IsPlaying("重刀动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_开枪作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("轻刀1动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_换弹动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("轻刀2动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_特殊攻击动作名称, 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("静止动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, 属性.武器_持枪动作名称, 1);
            }




            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("重刀动作") && (!武器动画.IsPlaying("轻刀1动作")) && (!武器动画.IsPlaying("轻刀2动作")))
                    {
                        if (移动.玩家胶囊体.isGrounded)
                        {
                            if (!武器动画.IsPlaying("开枪动作"))
                            {
                                if (!是否同步播放动画)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画)
                                {
                                    同步.RPC("第一人称武器动画同步", PhotonTargets.All, "走路动作");
                                }
                            }
                        }
                        else
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                            }
                        }
                    }
                }




                // 是否进入轻刀2 is public and not set in this file. Clearing it on release means 轻刀2动作
                // is requested only while fire stays held.
                if (是否在开枪 == false)
                {
                    是否进入轻刀2 = false;
                }







                // A heavy swing never interrupts a light one, and the 轻刀1 branch below keeps a light swing
                // from interrupting a heavy one.
                if (是否在开枪 && 轻重byte == 1 && 是否进入轻刀2 == false)
                {
                    if (武器动画.IsPlaying("轻刀1动作") == false && 武器动画.IsPlaying("轻刀2动作") == false)
                    {
                        if (!是否同步播放动画)
                        {
                            武器动画.Play("重刀动作");
                        }
                        else if (是否同步播放动画)
                        {
                            同步.RPC("第一人称武器动画同步", PhotonTargets.All, "重刀动作");
                        }
                    }
                }


                else if (是否在开枪 && 轻重byte == 0 && 是否进入轻刀2 == false)
                {
                    // Holding fire keeps requesting 轻刀1动作. It starts again each time it ends, so a
                    // held press repeats light swings.
                    if (武器动画.IsPlaying("重刀动作") == false)
                    {
                        if (!是否同步播放动画)
                        {
                            武器动画.Play("轻刀1动作");
                        }
                        else if (是否同步播放动画)
                        {
                            同步.RPC("第一人称武器动画同步", PhotonTargets.All, "轻刀1动作");
                        }
                    }
                }






                // While 是否进入轻刀2 is true both branches above are skipped, and 轻刀2动作 takes over
                // unless a heavy swing is still running.
                if (是否进入轻刀2 && 武器动画.IsPlaying("重刀动作") == false)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("轻刀2动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "轻刀2动作");
                    }
                }





                if (!武器动画.isPlaying)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                    }
                }
            }
        }
    }

    void 红色烟雾弹()
    {
        // Throwable routine for slot 4. Holding fire plays 拔雷动作, and releasing with 是否进入扔雷 set
        // plays 扔雷动作. 是否进入扔雷 is public and not set in this file.
        if (武器框架.武器整数类型 == 4)
        {

            武器动画.wrapMode = WrapMode.Once;

            // Idle and walk run faster here than for the other weapons: 3.5 and 6, against 3.
            武器动画["静止动作"].speed = 3.5f;
            武器动画["走路动作"].speed = 6;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["拔雷动作"].speed = 属性.拔雷速度;
            武器动画["扔雷动作"].speed = 属性.扔雷速度;





            // Unlike the other routines, this one sends fixed Animator state names for the
            // third-person poses rather than names from 属性.
            if (是否同步播放动画 && 武器动画.IsPlaying("切枪动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, "女_手雷动作_静止", 1);
            }
            if (是否同步播放动画 && 武器动画.IsPlaying("扔雷动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, "女_手雷动作_扔雷", 1);

            }
            if (是否同步播放动画 && 武器动画.IsPlaying("静止动作"))
            {

                同步.RPC("第三人称持枪动画同步", PhotonTargets.All, "女_手雷动作_静止", 1);
            }




            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("拔雷动作") && (!武器动画.IsPlaying("扔雷动作")))
                    {
                        // Walk or idle is requested only while fire is not held, so movement never
                        // replaces the pull or throw sequence.
                        if (移动.玩家胶囊体.isGrounded && !是否在开枪)
                        {

                            if (!是否同步播放动画)
                            {
                                武器动画.Play("走路动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "走路动作");
                            }
                        }
                        else if (!是否在开枪)
                        {
                            if (!是否同步播放动画)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画)
                            {
                                同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                            }
                        }
                    }
                }


                // While fire is held and 是否进入扔雷 is still false, 拔雷动作 is requested every frame and
                // starts again each time it ends.
                if (是否在开枪 && 是否进入扔雷 == false)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("拔雷动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "拔雷动作");
                    }
                }
                if (是否进入扔雷 && 是否在开枪 == false)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("扔雷动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "扔雷动作");
                    }
                }





                // Idle is withheld while fire is held. If 是否进入扔雷 is true and fire is still down,
                // no clip is requested at all.
                if (!武器动画.isPlaying && 是否在开枪 == false)
                {
                    if (!是否同步播放动画)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画)
                    {
                        同步.RPC("第一人称武器动画同步", PhotonTargets.All, "静止动作");
                    }
                }
            }
        }
    }




    //第一人称武器持枪动画同步
    [PunRPC]
    public void 第一人称武器动画同步(string 要播放的动作)
    {
        // Every first-person RPC reaches all clients, but only the owning copy plays it. Other
        // copies pick their clips in their own Update.
        if (同步.isMine)
        {
            武器动画.Play(要播放的动作);
        }
    }



    //第三人称角色持枪动画同步
    [PunRPC]
    public void 第三人称持枪动画同步(string 动画名称, int 动画层数)
    {

        // The second argument is the Animator layer index, and every caller in this file passes 1.
        人物动画.Play(动画名称, 动画层数);
    }












}
