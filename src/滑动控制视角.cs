/*
 * Turns touch-pad drags into view rotation every frame. A horizontal drag turns the player body
 * and rolls the leg transform, and a vertical drag pitches the camera and waist. The drag area and
 * the fire button pad drive the same rotations, so dragging on the fire button also aims.
 * Horizontal input is summed in 暂存的x, and at ±300 the leg is snapped to a fixed angle and the sum
 * reset. The UNet overrides write and read nothing.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class 滑动控制视角 : NetworkBehaviour {

    [HideInInspector]public Transform 玩家;
    public float 玩家滑动区域滑动速度;
    ETCTouchPad 玩家滑动区域;
    ETCTouchPad 开枪按钮;
    public Transform 人物腰部;
    public Transform 人物腿;
    public Transform 主摄像机;
    public float 暂存的x = 0;
    void Awake()
    {
        // GameObject.Find returns null if the cloned canvas does not exist yet, and the following
        // GetComponent call then throws a NullReferenceException.
        开枪按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/开枪按钮").GetComponent<ETCTouchPad>();
        玩家滑动区域 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家滑动区域").GetComponent<ETCTouchPad>();
    }
    void Update()
    {
        滑动();
        开枪();
    }

    void 滑动()
    {

        // The speed is scaled by 1/100, so an axis value of 1 with speed 50 turns the body 0.5
        // degrees in that frame. The waist pitch ignores the speed setting and uses the axis
        // divided by 15.
        transform.Rotate(0, 玩家滑动区域.axisX.axisValue * 玩家滑动区域滑动速度 / 100f, 0);
        主摄像机.Rotate(玩家滑动区域.axisY.axisValue * -玩家滑动区域滑动速度 / 100f, 0, 0);
        人物腰部.Rotate(玩家滑动区域.axisY.axisValue / 15f, 0, 0);
        人物腿.Rotate(0, 0, 玩家滑动区域.axisX.axisValue * -玩家滑动区域滑动速度 / 100f);

        // Example: five frames at axis 60 make the sum 300, which triggers the leg reset below.
        暂存的x += 玩家滑动区域.axisX.axisValue;

        if (暂存的x >= 300)
        {

            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }
        else if (暂存的x <= -300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }


    }
    void 开枪()
    {

        transform.Rotate(0, 开枪按钮.axisX.axisValue * 玩家滑动区域滑动速度 / 100f, 0);
        主摄像机.Rotate(开枪按钮.axisY.axisValue * -玩家滑动区域滑动速度 / 100f, 0, 0);
        人物腰部.Rotate(开枪按钮.axisY.axisValue / 15f, 0, 0);
        人物腿.Rotate(0, 0, 开枪按钮.axisX.axisValue * -玩家滑动区域滑动速度 / 100f);

        暂存的x += 开枪按钮.axisX.axisValue;

        if (暂存的x >= 300)
        {

            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }
        else if (暂存的x <= -300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }
    }




    private void UNetVersion()
    {

    }
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // Returning false tells UNet that nothing was written, so this component sends no state.
        return false;
    }
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {


    }
}
