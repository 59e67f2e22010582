/*
 * Shows this object's name on a label and, on the owning client, lets a button destroy over the
 * network the object found by that same name.
 */
using UnityEngine;

public class PUN_管理 : MonoBehaviour {

    PhotonView View;

    public UnityEngine.UI.Button 踢出;
    public UnityEngine.UI.Text 踢出ZT;

	void Awake () {
        View = GetComponent<PhotonView>();
        踢出ZT.text = gameObject.name;

    }
	
	void Update () {
	
	}

    public void 踢出函数() {
        if (View.isMine) {
            PhotonView t_player = GameObject.Find(gameObject.name).GetComponent<PhotonView>();
            print("踢出玩家:" + gameObject.name );
            PhotonNetwork.Destroy(t_player);
        }
    }

    [PunRPC]
    void 同步管理函数() {

    }
}
