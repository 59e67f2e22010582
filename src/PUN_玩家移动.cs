/*
 * Moves the local player's CharacterController from the joystick, the jump button and WASD/Space,
 * and uses RPCs to tell every client which footstep, jump sound, wing clip and animation to play.
 * Update turns input into four direction flags (全局布尔前/后/左/右) and sets the upward speed for a jump.
 * FixedUpdate reads those flags to accelerate, clamp and damp the local-space velocity 向量三 and to
 * add gravity. It then turns the velocity into world space, moves the controller and hands the
 * velocity to the transform view. The flags and 向量三 are the only link between the two methods.
 * When 是否玩家连跳 is set, the player can jump and steer in the air.
 */
using UnityEngine;

public class PUN_玩家移动 : MonoBehaviour {

    public bool 是否禁止玩家移动;
    public bool 是否玩家连跳;
    public CharacterController 玩家胶囊体;
    public Animator 人物动画;
    public Animator 翅膀动画;
    public Transform 人物下半身;
    public float 玩家行走速度;
    public float 玩家加速度;
    public float 玩家减速度;
    public float 重力;
    public float 跳跃高度;

    public 武器框架系统 武器框架;
    public PhotonView unity同步;
    Vector3 向量三;
    Vector3 暂时的向量三;
    Vector3 暂时的向量三_1;
    ETCJoystick 玩家摇杆;
    UnityEngine.UI.Text 雷达报点;
    ETCButton 玩家跳跃键;
    public PhotonTransformView m_TransformView;
    public bool 全局布尔前;
    public bool 全局布尔后;
    public bool 全局布尔左;
    public bool 全局布尔右;

    /// <summary>
    /// These four bytes are edge counters. Each one rises to at most 11 and equals 1 only on the
    /// first frame of a stretch, so its RPC fires once per change between ground and air.
    /// </summary>
    public byte i;//翅膀动画用的变量
    public byte i1;//翅膀动画用的变量
    public byte i2;//落地声音
    public byte i3;//起跳声音

    //移动 水 脚步声
    AudioSource 脚步声;
    public AudioClip[] 木头脚步声;
    public AudioClip[] 水脚步声;
    public AudioClip 跳跃Down;
    public AudioClip 跳跃Up;
    public float 脚步声间隔;


	/// <summary>
	/// Only the owned instance is tagged "Player". UI is found by fixed paths under the cloned
	/// canvas, so renaming those objects breaks these lookups. Layer 0 is switched off and layers 1
	/// and 2 are at full weight, and every 同步动画 call here targets layer 2.
	/// </summary>
	void Awake () {
        if (unity同步.isMine) {
            this.transform.tag = "Player";
        }
        雷达报点 = GameObject.Find("EasyTouchControlsCanvas(Clone)/雷达UI/报点").GetComponent<UnityEngine.UI.Text>();
        玩家摇杆 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家移动摇杆").GetComponent<ETCJoystick>();
        玩家跳跃键 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/跳跃按钮").GetComponent<ETCButton>();
        人物动画.SetLayerWeight(0, 0);
        人物动画.SetLayerWeight(1, 1);
        人物动画.SetLayerWeight(2, 1);
        脚步声 = GetComponent<AudioSource>();
    }

    [PunRPC]
    void 翅(string  名字) {
        翅膀动画.Play(名字);
    }

    [PunRPC]
    void 脚步声同步(string 脚步声类型) 
    {
        //移动脚步
        if (脚步声类型 == "木头脚步声" ) {
            脚步声间隔 += Time.deltaTime;
            if (脚步声间隔 >= 0.3f) {
                脚步声.clip = 木头脚步声[Random.Range(0, 5)];
                脚步声.Play();
                脚步声间隔 = 0;
            }
        }
        if (脚步声类型 == "水脚步声" ) {
            脚步声间隔 += Time.deltaTime;
            if (脚步声间隔 >= 0.3f) {
                脚步声.clip = 水脚步声[Random.Range(0, 5)];
                脚步声.Play();
                脚步声间隔 = 0;
            }
        }
        // Landing and take-off clips play at once with no timer, because they are only sent on the
        // first grounded or airborne frame.
        if (脚步声类型 == "跳跃Down" ) {
            脚步声.clip = 跳跃Down;
            脚步声.Play();
        }
        if (脚步声类型 == "跳跃Up" ) {
            脚步声.clip = 跳跃Up;
            脚步声.Play();
        }
    }

	void Update () {
        //移动脚步声音
        if (unity同步.isMine) {
            // Footsteps are sent whenever the stick is off centre and the player is grounded. The
            // radar text "水下" selects the water clips.
            if (玩家摇杆.axisY.axisValue != 0 || 玩家摇杆.axisX.axisValue != 0) {
                if (玩家胶囊体.isGrounded) {
                    if (雷达报点.text != "水下") {
                        unity同步.RPC("脚步声同步", PhotonTargets.All, "木头脚步声");
                    }
                    if (雷达报点.text == "水下") {
                        unity同步.RPC("脚步声同步", PhotonTargets.All, "水脚步声");
                    }
                }
            }
            // Example: on the first grounded frame i2 goes from 0 to 1 and 跳跃Down is sent. Later
            // grounded frames raise it to 11 and stop, and leaving the ground resets it to 0, so
            // the byte never wraps.
            if (玩家胶囊体.isGrounded) {
                i3 = 0;
                if (i2 <= 10) { i2 += 1; }
                if (i2 == 1) { unity同步.RPC("脚步声同步", PhotonTargets.All, "跳跃Down"); }
            }
            else if (!玩家胶囊体.isGrounded) {
                i2 = 0;
                if (i3 <= 10) { i3 += 1; }
                if (i3 == 1) { unity同步.RPC("脚步声同步", PhotonTargets.All, "跳跃Up"); }
            }
        }

        //翅膀动画
        if (PhotonNetwork.player.NickName == "星河客" && unity同步.isMine) {
            if (玩家胶囊体.isGrounded) {
                if (i <= 10) { i += 1; }
                if (i == 1) { unity同步.RPC("翅", PhotonTargets.All, "翅膀静止"); }
                i1 = 0;
            }
            if (!玩家胶囊体.isGrounded) {
                i = 0;
                if (i1 <= 10) { i1 += 1; }
                if (i1 == 1) { unity同步.RPC("翅", PhotonTargets.All, "翅膀飞翔"); }
            }
        }

        //连跳
        if (unity同步.isMine) {
            // isOn is the held state. Without 连跳 the button only sets the upward speed while
            // grounded; with 连跳 it sets it every frame it is held, mid-air included.
            if (玩家跳跃键.isOn && !是否玩家连跳) {
                if (玩家胶囊体.isGrounded) {
                    向量三.y = 跳跃高度;
                    if (unity同步.isMine) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跳跃", 2);
                    }
                }

            } else if (玩家跳跃键.isOn && 是否玩家连跳) {
                向量三.y = 跳跃高度;
                if (unity同步.isMine) {
                    unity同步.RPC("同步动画", PhotonTargets.All, "女_跳跃", 2);
                }
            }
            // Joystick input becomes direction flags. Local booleans start false each frame, so
            // releasing the stick clears every direction.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
                bool 前 = false;
                bool 后 = false;
                bool 左 = false;
                bool 右 = false;
                // A cardinal direction needs its axis past 0 and the other axis within ±0.5.
                // Example: Y 0.3 and X 0.2 gives forward only.
                if (玩家摇杆.axisY.axisValue > 0 && 玩家摇杆.axisX.axisValue < 0.5f && 玩家摇杆.axisX.axisValue > -0.5f) {
                    前 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_前", 2);
                        if (!是否禁止玩家移动) {
                            人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
                        }
                    }

                }
                if (玩家摇杆.axisY.axisValue < 0 && 玩家摇杆.axisX.axisValue < 0.5f && 玩家摇杆.axisX.axisValue > -0.5f) {
                    后 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_后", 2);
                        if (!是否禁止玩家移动) {
                            人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
                        }
                    }

                }
                if (玩家摇杆.axisX.axisValue > 0 && 玩家摇杆.axisY.axisValue < 0.5f && 玩家摇杆.axisY.axisValue > -0.5f) {
                    右 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_左", 2);
                        if (!是否禁止玩家移动) {
                            人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
                        }
                    }

                }
                if (玩家摇杆.axisX.axisValue < 0 && 玩家摇杆.axisY.axisValue < 0.5f && 玩家摇杆.axisY.axisValue > -0.5f) {
                    左 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_右", 2);
                        if (!是否禁止玩家移动) {
                            人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
                        }
                    }

                }
                // Diagonal bands (Y magnitude between 0.5 and 0.815) can overlap the cardinal
                // checks. Example: Y 0.7 and X 0.3 passes the forward check and then this one, so
                // 前 and 右 are both set and this later block's lower-body angle wins.
                if (玩家摇杆.axisY.axisValue < 0.815f && 玩家摇杆.axisY.axisValue > 0.5f && 玩家摇杆.axisX.axisValue > 0) {
                    前 = true;
                    右 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_前", 2);
                    }
                    if (!是否禁止玩家移动) {
                        人物下半身.localEulerAngles = new Vector3(-90, 50, 0);
                    }

                }
                if (玩家摇杆.axisY.axisValue < 0.815f && 玩家摇杆.axisY.axisValue > 0.5f && 玩家摇杆.axisX.axisValue < 0) {
                    前 = true;
                    左 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_前", 2);
                    }
                    if (!是否禁止玩家移动) {
                        人物下半身.localEulerAngles = new Vector3(-90, 50, 90);
                    }

                }
                if (玩家摇杆.axisY.axisValue > -0.815f && 玩家摇杆.axisY.axisValue < -0.5f && 玩家摇杆.axisX.axisValue > 0) {
                    后 = true;
                    右 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_后", 2);
                    }
                    if (!是否禁止玩家移动) {
                        人物下半身.localEulerAngles = new Vector3(-90, 50, 90);
                    }
                }
                if (玩家摇杆.axisY.axisValue > -0.815f && 玩家摇杆.axisY.axisValue < -0.5f && 玩家摇杆.axisX.axisValue < 0) {
                    后 = true;
                    左 = true;
                    if (玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                        unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_后", 2);
                    }
                    if (!是否禁止玩家移动) {
                        人物下半身.localEulerAngles = new Vector3(-90, 50, 0);
                    }
                }
                // Idle plays only when both axes are exactly zero and the player is grounded.
                if (玩家摇杆.axisX.axisValue == 0 && 玩家摇杆.axisY.axisValue == 0 && 玩家胶囊体.isGrounded && !是否禁止玩家移动) {
                    unity同步.RPC("同步动画", PhotonTargets.All, "女_跑步_静止", 2);
                }

                // These flags are what FixedUpdate reads. On Android and in the editor they are
                // rewritten from the stick every frame.
                全局布尔前 = 前;
                全局布尔后 = 后;
                全局布尔左 = 左;
                全局布尔右 = 右;
            }
            // In the editor this runs after the joystick block, so a held key overrides it. On a
            // Windows build only this block runs, and a flag clears only on its key-up frame.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
                if (Input.GetKey(KeyCode.W)) {
                    全局布尔前 = true;
                }
                else if (Input.GetKeyUp(KeyCode.W)) {
                    全局布尔前 = false;
                }

                if (Input.GetKey(KeyCode.S)) {
                    全局布尔后 = true;
                }
                else if (Input.GetKeyUp(KeyCode.S)) {
                    全局布尔后 = false;
                }

                if (Input.GetKey(KeyCode.A)) {
                    全局布尔左 = true;
                }
                else if (Input.GetKeyUp(KeyCode.A)) {
                    全局布尔左 = false;
                }

                if (Input.GetKey(KeyCode.D)) {
                    全局布尔右 = true;
                }
                else if (Input.GetKeyUp(KeyCode.D)) {
                    全局布尔右 = false;
                }
            }
        }

        //PC跳跃
        if (Input.GetKeyDown(KeyCode.Space)) {
            if (玩家胶囊体.isGrounded) {
                向量三.y = 跳跃高度;
                if (unity同步.isMine) {
                    unity同步.RPC("同步动画", PhotonTargets.All, "女_跳跃", 2);
                }
            }
        }
	}
    void FixedUpdate() {
        if (unity同步.isMine) {
            // On the ground each held direction adds 玩家加速度 per step. x is forward (positive) or
            // back, and z is left (positive) or right, with left winning over right through the
            // else-if. Example: 加速度 2 and 行走速度 10 reach the cap of 10 after five forward steps.
            // Values within ±0.01 snap to 0 so damping can end.
            if (玩家胶囊体.isGrounded && !是否禁止玩家移动 && !是否玩家连跳) {

                if (全局布尔前) {
                    向量三.x += 玩家加速度;
                }
                if (全局布尔后) {
                    向量三.x += -玩家加速度;
                }
                if (全局布尔左) {
                    向量三.z += 玩家加速度;
                }
                else if (全局布尔右) {
                    向量三.z += -玩家加速度;
                }
                if (向量三.x >= 玩家行走速度) {
                    向量三.x = 玩家行走速度;
                }
                else if (向量三.x <= -玩家行走速度) {
                    向量三.x = -玩家行走速度;
                }
                else if (向量三.x <= 0.01f && 向量三.x >= -0.01f) {
                    向量三.x = 0;
                }
                if (向量三.z >= 玩家行走速度) {
                    向量三.z = 玩家行走速度;
                }
                else if (向量三.z <= -玩家行走速度) {
                    向量三.z = -玩家行走速度;
                }
                else if (向量三.z <= 0.01f && 向量三.z >= -0.01f) {
                    向量三.z = 0;
                }

            }
            // With 连跳 the same acceleration and clamp apply whether grounded or not, which is what
            // allows steering in the air.
            if (是否玩家连跳) {
                if (全局布尔前) {
                    向量三.x += 玩家加速度;
                }
                if (全局布尔后) {
                    向量三.x += -玩家加速度;
                }
                if (全局布尔左) {
                    向量三.z += 玩家加速度;
                }
                else if (全局布尔右) {
                    向量三.z += -玩家加速度;
                }
                if (向量三.x >= 玩家行走速度) {
                    向量三.x = 玩家行走速度;
                }
                else if (向量三.x <= -玩家行走速度) {
                    向量三.x = -玩家行走速度;
                }
                else if (向量三.x <= 0.01f && 向量三.x >= -0.01f) {
                    向量三.x = 0;
                }
                if (向量三.z >= 玩家行走速度) {
                    向量三.z = 玩家行走速度;
                }
                else if (向量三.z <= -玩家行走速度) {
                    向量三.z = -玩家行走速度;
                }
                else if (向量三.z <= 0.01f && 向量三.z >= -0.01f) {
                    向量三.z = 0;
                }

            }
            // An axis with no input is multiplied by 玩家减速度 each step. Example: at 0.8, x goes 10,
            // 8, 6.4 and so on until the clamp block's ±0.01 snap sets it to 0.
            if (玩家胶囊体.isGrounded && !是否玩家连跳) {
                if (向量三.x != 0 || 向量三.z != 0) {
                    if (!全局布尔前 && !全局布尔后) {
                        向量三 = new Vector3(向量三.x * 玩家减速度, 向量三.y, 向量三.z);
                    }
                    if (!全局布尔左 && !全局布尔右) {
                        向量三 = new Vector3(向量三.x, 向量三.y, 向量三.z * 玩家减速度);
                    }
                }
            }
            if (是否玩家连跳) {
                if (向量三.x != 0 || 向量三.z != 0) {
                    if (!全局布尔前 && !全局布尔后) {
                        向量三 = new Vector3(向量三.x * 玩家减速度, 向量三.y, 向量三.z);
                    }
                    if (!全局布尔左 && !全局布尔右) {
                        向量三 = new Vector3(向量三.x, 向量三.y, 向量三.z * 玩家减速度);
                    }
                }
            }
            // Gravity keeps lowering y every airborne step. Nothing here resets y on landing, so
            // it holds its last value until a jump overwrites it.
            if (!玩家胶囊体.isGrounded) {
                向量三.y += -重力;
            }
            // When grounded or with 连跳, the whole velocity is converted to world space. Airborne
            // without 连跳, only y is refreshed, and x and z keep the world direction from the last
            // grounded step, so the path cannot change mid-jump.
            if (玩家胶囊体.isGrounded && !是否玩家连跳) {
                暂时的向量三 = this.transform.TransformDirection(向量三);
            }
            if (是否玩家连跳) {
                暂时的向量三 = transform.TransformDirection(向量三);
            }
            if (!玩家胶囊体.isGrounded) {
                暂时的向量三_1 = this.transform.TransformDirection(向量三);
                暂时的向量三 = new Vector3(暂时的向量三.x, 暂时的向量三_1.y, 暂时的向量三.z);
            }
            // Speeds are in thousandths of a unit per fixed step. Example: x of 10 moves 0.01
            // units. The transform view gets the unscaled world vector and 130.
            玩家胶囊体.Move(暂时的向量三 / 1000);
            m_TransformView.SetSynchronizedValues(暂时的向量三, 130);
        }
    }

    //同步动画
    [PunRPC]
    public void 同步动画(string 动画名称,int 动画层数) {
            人物动画.Play(动画名称, 动画层数);
    }
}
