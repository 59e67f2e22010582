/*
 * Drives the first-person weapon animation for the local player from on-screen touch controls, and
 * mirrors it to other peers over legacy networking. Awake finds the buttons and wires their events
 * to handlers that only set flags. Each Update then fetches the current weapon's 武器属性 and
 * Animation, dispatches by 当前武器名称 to one per-weapon handler, and pushes the weapon's move and jump
 * values into 玩家移动. The handlers read the flags and pick a clip by priority. They either play it
 * locally or, when 是否同步播放动画 is set, send it by RPC to the other peers, clearing one-shot flags
 * once used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using UnityEngine.Events;




public class 武器综合控制 : MonoBehaviour
{
    /// <summary>
    /// Read every Update for the weapon name, slot type and model arrays, so it has to be assigned
    /// before the first frame runs.
    /// </summary>
    [HideInInspector]   //限制在inspector窗口视图的状态，隐藏框架。
    public 武器框架系统 武器框架;
    /// <summary>
    /// Refreshed from 武器框架 each Update; nothing in this class reads it.
    /// </summary>
    public string 当前武器名称_框架获取;

    public 玩家移动 移动;
    /// <summary>
    /// When true, every clip change goes out as an RPC to the other peers instead of being played
    /// on the local Animation.
    /// </summary>
    public bool 是否同步播放动画;
    public Animator 人物动画;
    public AudioSource 武器声音;

    ETCButton 换子弹按钮;
    ETCButton 特殊攻击动作;
    ETCButton 轻重切换;
    /// <summary>
    /// Indexes 0 and 1 are read by 轻重切换_, one sprite per mode, so at least two entries are needed.
    /// </summary>
    public Sprite[] 轻重图片;

    ETCTouchPad 开枪按钮;


    武器属性 属性;
    Animation 武器动画;
    AnimationEvent 武器帧事件;

    ETCJoystick 玩家摇杆;
    NetworkView 同步;



    /// <summary>
    /// Held flag: true from touch start to touch up on the fire pad.
    /// </summary>
    public bool 是否在开枪;
    /// <summary>
    /// One-shot requests: set by the buttons and cleared by the handlers once their clip is
    /// started, or dropped when a higher-priority clip runs.
    /// </summary>
    public bool 触发换弹;
    public bool 触发特殊攻击;
    /// <summary>
    /// Read by 军用手斧 to switch to 轻刀2动作; that handler clears it whenever the pad is released.
    /// </summary>
    public bool 是否进入轻刀2;
    /// <summary>
    /// Read by 红色烟雾弹: while set, releasing the pad plays 扔雷动作 instead of repeating 拔雷动作.
    /// </summary>
    public bool 是否进入扔雷;


    /// <summary>
    /// Frames the fire pad has been held; reset to 0 on release.
    /// </summary>
    byte 时间_开枪时间byte;
    /// <summary>
    /// Seconds left until the next shot; counts down by Time.deltaTime and is refilled from
    /// 属性.开枪间隔.
    /// </summary>
    float 时间_开枪间隔;
    /// <summary>
    /// Frames since the fire pad was released, capped at 51; the value 1 marks the first frame
    /// after release.
    /// </summary>
    int 时间_开枪后摇;

    /// <summary>
    /// Mode toggled by 轻重切换_, only ever 0 or 1.
    /// </summary>
    byte 轻重byte;


    /// <summary>
    /// Starting 时间_开枪后摇 at 6 rather than 0 keeps it from reaching 1 before the first press, so 玫瑰精灵
    /// plays no release shot at startup. Each GameObject.Find path must exist under the spawned
    /// EasyTouchControlsCanvas(Clone) when this runs, otherwise Find returns null and the following
    /// GetComponent throws.
    /// </summary>
    void Awake()
    { 
                                                //初始化
        时间_开枪后摇 = 6;
        开枪按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/开枪按钮").GetComponent<ETCTouchPad>();
        // Press and release only toggle the held flag; whether a shot happens is decided in
        // Update.
        开枪按钮.onTouchStart.AddListener(开枪调用Down);
        开枪按钮.onTouchUp.AddListener(开枪调用Up);

        特殊攻击动作 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/特殊攻击按钮").GetComponent<ETCButton>();
        // Buttons only raise flags here; the weapon handlers consume them in Update.
        特殊攻击动作.onDown.AddListener(特殊攻击调用);

        换子弹按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/换弹按钮").GetComponent<ETCButton>();
        换子弹按钮.onDown.AddListener(换弹调用);

        玩家摇杆 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家移动摇杆").GetComponent<ETCJoystick>();

        // Sends every RPC below; the receiving methods are on this same component.
        同步 = GetComponent<NetworkView>();

        轻重切换  = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/轻重切换").GetComponent<ETCButton>();
        轻重切换.onDown.AddListener(轻重切换_);
    }





    void 开枪调用Down( )
    {
        是否在开枪 = true;       
    }
    

    void 开枪调用Up( )
    {
        是否在开枪 = false;
    }
    




    void 换弹调用()
    {            
        触发换弹 = true;         
    }
    



    void 特殊攻击调用()
    {
        触发特殊攻击 = true;
        // A special attack request drops any reload still waiting.
        触发换弹 = false;
    }
    
    void 轻重切换_( )
    {
        // Cycles 0 → 1 → 0: from 1 the increment gives 2, which wraps to 0.
        轻重byte++;

        if (轻重byte == 2)
        {
            轻重byte = 0;
        }


        print(轻重byte);


        // Both the normal and pressed sprites are swapped so the button shows the current mode.
        if (轻重byte == 0)
        {
            轻重切换.normalSprite = 轻重图片[0];
            轻重切换.pressedSprite = 轻重图片[0];
        }
        else if(轻重byte == 1)
        {
            轻重切换.normalSprite = 轻重图片[1];
            轻重切换.pressedSprite = 轻重图片[1];
        }
    }



    /// <summary>
    /// Picks the 武器属性 from index 1 of the model array matching 武器整数类型 (1 主武器模型, 2 副武器模型, 3 近身武器模型,
    /// 4 投掷武器模型) and takes the Animation on the same object. Any other value leaves 属性 as it was,
    /// so the previous weapon's Animation is fetched again.
    /// </summary>
    void 武器属性与动画获取( )
    {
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

        武器动画 = 属性.GetComponent<Animation>();
    }

    /// <summary>
    /// Runs at most one handler per frame; names not listed run none. Each handler also checks
    /// 武器整数类型, so the name and the slot must both match for anything to happen.
    /// </summary>
    void 当前拿的武器判断( )
    {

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
    
    void Update( )
    {
        // The fetch must come first: the handler and the speed copy below read 属性 and 武器动画 for
        // this frame's weapon.
        武器属性与动画获取();
        当前拿的武器判断();
        当前武器名称_框架获取 = 武器框架.当前武器名称;



        // While movement is forbidden, the weapon's speed and jump height are not pushed, so 移动
        // keeps the values it already holds.
        if (!移动.是否禁止玩家移动)
        {
            移动.玩家行走速度 = 属性.移动速度;
        }

        if (!移动.是否禁止玩家移动)
        {
            移动.跳跃高度 = 属性.跳跃高度;
        }
    }

    /// <summary>
    /// Handler for slot 1. Each frame it reapplies clip speeds, lets running attack clips cancel
    /// pending requests and mirrors the third-person pose. Once 切枪动作 is over it picks the
    /// first-person clip: 走路动作 or 静止动作 from the joystick, then reload, then firing, where a press
    /// plays 开枪动作, holding switches to the looping 开枪中动作, and release plays one more 开枪动作.
    /// </summary>
    void 玫瑰精灵()
    { 
        if (武器框架.武器整数类型 == 1)
        {


            //关闭播放模式「影响整个动画」
            武器动画.wrapMode = WrapMode.Default;



            //动画的速度
            武器动画["静止动作"].speed = 3;
            武器动画["走路动作"].speed = 3;


            // These speeds come from 属性 and are set every frame, so another weapon's values apply
            // as soon as it is fetched.
            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["换弹动作"].speed = 属性.换弹速度;
            武器动画["开枪动作"].speed = 属性.开枪速度;


            // 特殊攻击动作 is only set up, and later only played, when 当前武器类型整数 is 3.
            if (属性.当前武器类型整数 == 3)
            {
                武器动画["特殊攻击动作"].speed = 属性.特殊攻击速度;
            }


            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].speed = 属性.开枪中速度;
            }
            // Clamp on a legacy clip plays it once and stops, which lets the isPlaying fallback to
            // 静止动作 take over; PingPong makes the held-fire clip loop back and forth.
            武器动画["开枪动作"].wrapMode = WrapMode.Clamp;

            if (武器框架.武器整数类型 == 1)
            {
                武器动画["开枪中动作"].wrapMode = WrapMode.PingPong;
            }



            // Priority: a running 特殊攻击动作 drops a pending reload, and a running 开枪动作 drops both a
            // pending reload and a pending special attack.
            if (武器动画.IsPlaying("特殊攻击动作"))
            {
                触发换弹 = false;
            }

            if (武器动画.IsPlaying("开枪动作"))
            {
                触发换弹 = false;
                触发特殊攻击 = false;
            }



            // Third-person mirrors go to layer 1 of 人物动画 on the other peers, one RPC per matching
            // clip per frame.
            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("切枪动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("换弹动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_换弹动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("特殊攻击动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_特殊攻击动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("静止动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                // Sent on the frame the shot timer runs out: the countdown happens later in this
                // frame, so a remaining 0.01 s with a 0.016 s delta reaches −0.006 and counts as a
                // shot.
                if (是否在开枪 == true && 时间_开枪间隔 <= Time.deltaTime)
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_开枪作名称, 1);
                }
            }




            // Nothing below runs while 切枪动作 plays, so requests such as 触发换弹 wait until the switch
            // clip ends.
            if (!武器动画.IsPlaying("切枪动作"))
            {
                // Joystick movement picks 走路动作 on the ground and 静止动作 in the air, and only when no
                // reload, fire or special clip is running.
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("换弹动作") & !武器动画.IsPlaying("开枪中动作") & !武器动画.IsPlaying("开枪动作") & !武器动画.IsPlaying("特殊攻击动作"))
                    {
                        if (移动.玩家胶囊体.isGrounded == true)
                        {
                            if (!武器动画.IsPlaying("开枪动作") )
                            {
                                if (是否同步播放动画 == false)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画 == true)
                                {
                                    同步.RPC("第一人称武器动画同步", RPCMode.Others, "走路动作");
                                }
                            }                        
                        }
                        else
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                            }
                        }
                    }
                }






                // If an attack clip is running, the request stays set and is tried again next
                // frame.
                if (触发换弹)
                {
                    if (!武器动画.IsPlaying("特殊攻击动作") & !武器动画.IsPlaying("开枪动作") & !武器动画.IsPlaying("开枪中动作")  )
                    {
                        if (是否同步播放动画 == false)
                        {
                            武器动画.Play("换弹动作");
                        }
                        else if (是否同步播放动画 == true)
                        {
                            同步.RPC("第一人称武器动画同步", RPCMode.Others, "换弹动作");
                        }
                        触发换弹 = false;
                    }
                }



                // The timer only counts down outside reload and special attack; it keeps going
                // negative while not firing, so the first press refills it at once.
                if (!武器动画.IsPlaying("换弹动作") & !武器动画.IsPlaying("特殊攻击动作"))
                {
                    时间_开枪间隔 = 时间_开枪间隔 - Time.deltaTime;



                    if (是否在开枪 == true && 时间_开枪间隔 <= 0)
                    {
                        时间_开枪间隔 = 属性.开枪间隔;
                    }
                }






                // Release shot: holding sets 时间_开枪后摇 to 0, the first released frame raises it to 1
                // and plays 开枪动作 once, and later frames count on to 51 and stop, so it cannot
                // return to 1 until the next press.
                if (!武器动画.IsPlaying("换弹动作") & !武器动画.IsPlaying("特殊攻击动作"))
                {
                    if (!是否在开枪)
                    {
                        if (时间_开枪后摇 <= 50)
                        {
                            时间_开枪后摇 = 时间_开枪后摇 + 1;
                        }
         
                        if (时间_开枪后摇 == 1)
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("开枪动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "开枪动作");
                            }
                        }
                    }

                    if (是否在开枪)
                    {
                        时间_开枪后摇 = 0;


                        // Counts held frames in a byte. Frames 1–2 play the single shot and frame
                        // 3 onward plays the looping clip. It stops at 255, so a long hold keeps the loop.
                        if (时间_开枪时间byte < 255) 时间_开枪时间byte += 1;


                        if (时间_开枪时间byte <= 2)
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("开枪动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "开枪动作");
                            }
                        }
                        else if (时间_开枪时间byte >= 1)
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("开枪中动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "开枪中动作");
                            }
                        }
                    }
                    else if (!是否在开枪)
                    {
                        // Clearing the held-frame count makes the next press start with 开枪动作
                        // again.
                        时间_开枪时间byte = 0;
                    }
                }




                // Runs after all the choices above, so 静止动作 only starts when none of them left a
                // clip playing.
                if (!武器动画.isPlaying)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                    }
                }






                // If 当前武器类型整数 is not 3, a pending 触发特殊攻击 is not consumed here.
                if (属性.当前武器类型整数 == 3)
                {
                    // The flag is cleared once the clip is requested; the clip then plays to its end.
                    if (触发特殊攻击)
                    {
                        if (是否同步播放动画 == false)
                        {
                            武器动画.Play("特殊攻击动作");
                        }
                        else if (是否同步播放动画 == true)
                        {
                            同步.RPC("第一人称武器动画同步", RPCMode.Others, "特殊攻击动作");
                        }
                        触发特殊攻击 = false;
                    }
                }
            }

    
        }
    } 



    


    /// <summary>
    /// Handler for slot 2, laid out like 玫瑰精灵. Firing plays 开枪动作 once per 开枪间隔 while held, with no
    /// looping clip and no release shot, and the special attack needs 当前武器类型整数 7.
    /// </summary>
    void 沙漠之鹰()
    {
        if (武器框架.武器整数类型 == 2)
        {
            



            武器动画.wrapMode = WrapMode.Default;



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
                武器动画["开枪中动作"].wrapMode = WrapMode.PingPong;
            }





            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("切枪动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("换弹动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_换弹动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("特殊攻击动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_特殊攻击动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("静止动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }

            // Unlike 玫瑰精灵, the third-person fire pose is sent on every frame 开枪动作 plays.
            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("开枪动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_开枪作名称, 1);
                }
            }




            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("换弹动作") & !武器动画.IsPlaying("开枪中动作") & !武器动画.IsPlaying("开枪动作") & !武器动画.IsPlaying("特殊攻击动作"))
                    {
                        if (移动.玩家胶囊体.isGrounded == true)
                        {
                            if (!武器动画.IsPlaying("开枪动作") )
                            {
                                if (是否同步播放动画 == false)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画 == true)
                                {
                                    同步.RPC("第一人称武器动画同步", RPCMode.Others, "走路动作");
                                }
                            }
                            
                        }
                        else
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                            }
                        }
                    }
                }






                if (触发换弹)
                {
                    if (!武器动画.IsPlaying("特殊攻击动作") & !武器动画.IsPlaying("开枪动作") & !武器动画.IsPlaying("开枪中动作")  )
                    {
                        if (是否同步播放动画 == false)
                        {
                            武器动画.Play("换弹动作");
                        }
                        else if (是否同步播放动画 == true)
                        {
                            同步.RPC("第一人称武器动画同步", RPCMode.Others, "换弹动作");
                        }
                        触发换弹 = false;
                    }
                }



                if (!武器动画.IsPlaying("换弹动作") & !武器动画.IsPlaying("特殊攻击动作"))
                {
                    时间_开枪间隔 = 时间_开枪间隔 - Time.deltaTime;


                    // With 开枪间隔 0.5 and the timer already at or below 0, holding for 1.2 s fires
                    // at 0, 0.5 and 1.0 s: three shots.
                    if (是否在开枪 == true && 时间_开枪间隔 <= 0)
                    {
                        时间_开枪间隔 = 属性.开枪间隔;

                        if (是否同步播放动画 == false)
                        {
                            武器动画.Play("开枪动作");
                        }
                        else if (是否同步播放动画 == true)
                        {
                            同步.RPC("第一人称武器动画同步", RPCMode.Others, "开枪动作");
                        }
                    }
                }
                




                if (!武器动画.isPlaying)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                    }
                }






                // A pending 触发特殊攻击 stays set if 当前武器类型整数 is not 7.
                if (属性.当前武器类型整数 == 7)
                {
                    if (触发特殊攻击)
                    {
                        if (是否同步播放动画 == false)
                        {
                            武器动画.Play("特殊攻击动作");
                        }
                        else if (是否同步播放动画 == true)
                        {
                            同步.RPC("第一人称武器动画同步", RPCMode.Others, "特殊攻击动作");
                        }
                        触发特殊攻击 = false;
                    }
                }
            }

        }
    }





    /// <summary>
    /// Handler for slot 3. It has no reload or shot timer: holding the pad plays 重刀动作 or 轻刀1动作
    /// according to 轻重byte, and 是否进入轻刀2 switches to 轻刀2动作.
    /// </summary>
    void 军用手斧( )
    {
        if (武器框架.武器整数类型 == 3)
        {

            武器动画.wrapMode = WrapMode.Default;



            武器动画["静止动作"].speed = 3;
            武器动画["走路动作"].speed = 3;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["重刀动作"].speed = 属性.重刀速度;


            武器动画["轻刀1动作"].speed = 属性.轻刀1速度;
            武器动画["轻刀2动作"].speed = 属性.轻刀2速度;


            // The third-person mirror reuses the gun fields of 武器属性: 重刀动作 sends 武器_开枪作名称, 轻刀1动作
            // sends 武器_换弹动作名称 and 轻刀2动作 sends 武器_特殊攻击动作名称.
            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("切枪动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("重刀动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_开枪作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("轻刀1动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_换弹动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("轻刀2动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_特殊攻击动作名称, 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("静止动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, 属性.武器_持枪动作名称, 1);
                }
            }





            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    // Swing clips block the 走路动作/静止动作 choice so movement does not cut them off.
                    if (!武器动画.IsPlaying("重刀动作") & !武器动画.IsPlaying("轻刀1动作") & !武器动画.IsPlaying("轻刀2动作"))
                    {
                        if (移动.玩家胶囊体.isGrounded == true)
                        {
                            if (!武器动画.IsPlaying("开枪动作") )
                            {
                                if (是否同步播放动画 == false)
                                {
                                    武器动画.Play("走路动作");
                                }
                                else if (是否同步播放动画 == true)
                                {
                                    同步.RPC("第一人称武器动画同步", RPCMode.Others, "走路动作");
                                }
                            }
                        }
                        else
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                            }
                        }
                    }
                }






                // Releasing the pad clears 是否进入轻刀2, so the next press starts from 轻刀1动作 or 重刀动作.
                if (!是否在开枪)
                {
                    是否进入轻刀2 = false;
                }





                // Mode 1 plays 重刀动作 unless 轻刀1动作 or 轻刀2动作 is running; mode 0 plays 轻刀1动作 unless
                // 重刀动作 is running. Neither starts while 是否进入轻刀2 is set.
                if (是否在开枪 && 轻重byte == 1 && !是否进入轻刀2 && !武器动画.IsPlaying("轻刀1动作") && !武器动画.IsPlaying("轻刀2动作"))
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("重刀动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "重刀动作");
                    }
                }
                else if(是否在开枪 && 轻重byte == 0 && !是否进入轻刀2 && !武器动画.IsPlaying("重刀动作"))
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("轻刀1动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "轻刀1动作");
                    }
                }






                // 轻刀2动作 takes over whenever 是否进入轻刀2 is set, unless 重刀动作 is running.
                if (是否进入轻刀2 && !武器动画.IsPlaying("重刀动作"))
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("轻刀2动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "轻刀2动作");
                    }
                }



                if (!武器动画.isPlaying)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                    }
                }
            }

        }
    }




    /// <summary>
    /// Handler for slot 4: holding the pad plays 拔雷动作, and once 是否进入扔雷 is set, releasing it plays
    /// 扔雷动作.
    /// </summary>
    void 红色烟雾弹( )
    {
        if (武器框架.武器整数类型 == 4)
        {
            武器动画.wrapMode = WrapMode.Default;



            // Fixed speeds here differ from the 3 used by the other handlers.
            武器动画["静止动作"].speed = 3.5f;
            武器动画["走路动作"].speed = 6;

            武器动画["切枪动作"].speed = 属性.切枪速度;
            武器动画["拔雷动作"].speed = 属性.拔雷速度;

            武器动画["扔雷动作"].speed = 属性.扔雷速度;







            // Third-person states are fixed names here rather than fields of 属性.
            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("切枪动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, "女_手雷动作_静止", 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("扔雷动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, "女_手雷动作_扔雷", 1);
                }
            }

            if (是否同步播放动画 == true)
            {
                if (武器动画.IsPlaying("静止动作"))
                {
                    同步.RPC("第三人称持枪动画同步", RPCMode.Others, "女_手雷动作_静止", 1);
                }
            }





            if (!武器动画.IsPlaying("切枪动作"))
            {
                if ((玩家摇杆.axisX.axisValue != 0 || 玩家摇杆.axisY.axisValue != 0) && !移动.是否禁止玩家移动)
                {
                    if (!武器动画.IsPlaying("拔雷动作") & !武器动画.IsPlaying("扔雷动作"))
                    {
                        if (移动.玩家胶囊体.isGrounded == true)
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("走路动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "走路动作");
                            }
                        }
                        else
                        {
                            if (是否同步播放动画 == false)
                            {
                                武器动画.Play("静止动作");
                            }
                            else if (是否同步播放动画 == true)
                            {
                                同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                            }
                        }
                    }
                }




                // Requested again on every frame the pad is held.
                if (是否在开枪 && !是否进入扔雷)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("拔雷动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "拔雷动作");
                    }
                }






                if (是否进入扔雷 && !是否在开枪)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("扔雷动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "扔雷动作");
                    }
                }





                // Skipped while the pad is held, leaving 拔雷动作 to the block above.
                if (!武器动画.isPlaying && !是否在开枪)
                {
                    if (是否同步播放动画 == false)
                    {
                        武器动画.Play("静止动作");
                    }
                    else if (是否同步播放动画 == true)
                    {
                        同步.RPC("第一人称武器动画同步", RPCMode.Others, "静止动作");
                    }
                }
            }

        }
    }








        /// <summary>
        /// RPC receiver: plays the named clip on this peer's own 武器动画, whichever weapon it last
        /// fetched.
        /// </summary>
        [RPC]
        public void 第一人称武器动画同步( string 要播放的动作 )
        {
            武器动画.Play( 要播放的动作);
        }


        /// <summary>
        /// RPC receiver: plays the named state on 人物动画 at the given layer; every caller here passes
        /// 1.
        /// </summary>
        [RPC]           
        public void 第三人称持枪动画同步( string 动画名称, int 动画层数 )
        {
            人物动画.Play( 动画名称,动画层数 );
        }
}
