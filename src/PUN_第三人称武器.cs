/*
 * Keeps a third-person weapon model in the right hand and mirrors which first-person slot model is
 * active. Each Update copies the hand's pose and records 武器整数类型 in INT. It then sets element 1 of
 * each third-person array to the active state of the matching element in _1框架.
 */
using UnityEngine;

public class PUN_第三人称武器 : MonoBehaviour
{
    public PUN_武器框架系统 _1框架; //创建武器框架脚本的变量  用来获取武器的名称和武器的类型

    public GameObject[] 主武器模型_3;//主武器模型3人称

    public GameObject[] 副武器模型_3;//副武器模型3人称

    public GameObject[] 近身武器模型_3;//近身武器模型3人称

    public GameObject[] 投掷武器模型_3;//投掷武器模型3人称

    public byte INT;

    public Transform 右手位置;      //武器的位置应该是右手的位置

    private Transform _transform;   //获取武器自己的Transform





    private void Awake()
    {

        _transform = transform;     //武器的位置

        // Activates the main weapon's third-person model before the first Update copies the
        // first-person state.
        主武器模型_3[1].SetActive(true);        //主武器应该打开

    }




    void Update()
    {
        // Copied every frame, so the weapon follows the hand as the character animates.
        _transform.position = 右手位置.position;        //武器的位置应该是右手的位置
        _transform.rotation = 右手位置.rotation;


        INT = _1框架.武器整数类型;

       


        if (_1框架.主武器模型[1].active)      //如果第一人称的武器框架里的主武器打开了-第三人称的武器框架的打开父类物体
        {
            主武器模型_3[1].SetActive(true);    //主武器打开
        }
        else if (_1框架.主武器模型[1].active == false)
        {
            主武器模型_3[1].SetActive(false);
        }





        if (_1框架.副武器模型[1].active)  //副武器
        {
            副武器模型_3[1].SetActive(true);
        }
        else if (_1框架.副武器模型[1].active == false)
        {
            副武器模型_3[1].SetActive(false);
        }





        if (_1框架.投掷武器模型[1].active)  //投掷武器
        {
            投掷武器模型_3[1].SetActive(true);
        }
        else if (_1框架.投掷武器模型[1].active == false)
        {
            投掷武器模型_3[1].SetActive(false);
        }


        if (_1框架.近身武器模型[1].active)  //近身武器
        {
            近身武器模型_3[1].SetActive(true);
        }
        else if (_1框架.近身武器模型[1].active == false)
        {
            近身武器模型_3[1].SetActive(false);
        }











    }









}
