using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Picks the faction skin from the shared UI dropdowns, pushes the owner's choice to every peer, and
/// shows the matching model on each copy.
/// </summary>
public class 角色系统 : MonoBehaviour {


    Dropdown 角色选择;
    Dropdown 阵营选择;

    public string 当前角色名称 = "零";
    public int 当前角色阵营;

    public Material 身体;
    public Material 脸;

    public Texture[] 零_贴图;
    public GameObject[] 零_模型;

    NetworkView 同步;

    void Awake() {

        角色选择 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/角色选择").GetComponent<Dropdown>();
        阵营选择 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/阵营选择").GetComponent<Dropdown>();

        同步 = GetComponent<NetworkView>();
    }

    void Update() {

        // The owner's copy sends a changed choice with a buffered RPC, so players who join later also receive the faction.
        if (同步.isMine && 阵营选择.value != 当前角色阵营) 同步.RPC("同步角色阵营", RPCMode.AllBuffered, 阵营选择.value);

        if (当前角色阵营 == 0)
        {

            // Faction 0 uses textures 0 and 1 and shows model 0; faction 1 uses textures 2 and 3
            // and model 1, so 零_贴图 needs at least four entries.
            身体.mainTexture = 零_贴图[0];
            脸.mainTexture = 零_贴图[1];
            同步角色模型(true, false);
        }

        if (当前角色阵营 == 1)
        {
            身体.mainTexture = 零_贴图[2];
            脸.mainTexture = 零_贴图[3];
            同步角色模型(false, true);
        }

   
    }
    [RPC]
    void 同步角色模型(bool bl,bool gr) {

        零_模型[0].SetActive(bl);
        零_模型[1].SetActive(gr);


    }

    [RPC]
    void 同步角色阵营(int 阵营) {

        当前角色阵营 = 阵营;
    }

}
