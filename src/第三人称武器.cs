/*
 * Keeps a third-person weapon model in the right hand and shows the same weapon slots that the
 * first-person 武器框架系统 has active.
 */
using UnityEngine;

public class 第三人称武器 : MonoBehaviour
{
    public 武器框架系统 _1框架;

    public GameObject[] 主武器模型_3;
    public GameObject[] 副武器模型_3;
    public GameObject[] 近身武器模型_3;
    public GameObject[] 投掷武器模型_3;



    /// <summary>
    /// Copy of 武器整数类型, refreshed each frame; nothing here reads it.
    /// </summary>
    public byte INT;
    public Transform 右手位置;
    Transform _transform;
    void Awake()
    {
        _transform = transform;
    }




    void Update()
    {
        // Position and rotation are copied from 右手位置 every frame.
        _transform.position = 右手位置.position;
        _transform.rotation = 右手位置.rotation;







        INT = _1框架.武器整数类型;

        // Only index 1 of each array is mirrored; the four checks are independent, so several
        // models show at once if the first-person ones do.
        if (_1框架.主武器模型[1].active)
        {
            主武器模型_3[1].SetActive(true);
        }
        else if (!_1框架.主武器模型[1].active)
        {
            主武器模型_3[1].SetActive(false);
        }






        if (_1框架.副武器模型[1].active)
        {
            副武器模型_3[1].SetActive(true);
        }
        else if (!_1框架.副武器模型[1].active)
        {
            副武器模型_3[1].SetActive(false);
        }





        if (_1框架.投掷武器模型[1].active)
        {
            投掷武器模型_3[1].SetActive(true);
        }
        else if (!_1框架.投掷武器模型[1].active)
        {
            投掷武器模型_3[1].SetActive(false);
        }





        if (_1框架.近身武器模型[1].active)
        {
            近身武器模型_3[1].SetActive(true);
        }
        else if (!_1框架.近身武器模型[1].active)
        {
            近身武器模型_3[1].SetActive(false);
        }
    }
}
