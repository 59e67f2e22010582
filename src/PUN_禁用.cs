/*
 * Separates what the local player's instance and remote instances render and hear. For remote
 * copies it turns off the cameras, the weapon frame, the audio listener and the minimap every
 * frame. Every instance's model and weapon objects are moved onto layers by ownership: the owner
 * uses 9 and 8, and remote copies use 10 and 9. Because it runs every frame, children added later
 * are relayered too.
 */
using UnityEngine;

public class PUN_禁用 : MonoBehaviour {

    public Camera 场景摄像机;
    public Camera 武器摄像机;
    public GameObject 小地图摄像机;
    public GameObject 第三人称模型;
    public GameObject 音效;
    public Transform m_transform;
    public PhotonView view;
    public PUN_武器框架系统 武器框架;
    public PUN_第三人称武器 第三人称武器;
    public AudioListener 听力;
    public AudioSource 歌;

    void Awake () {
        m_transform = this.GetComponent<Transform>();
        view = GetComponent<PhotonView>();
        // The song source is silenced only on the owner's own instance.
        if (view.isMine) {
            歌.enabled = false;
        }
	}
 
	void Update () {
	    if (!view.isMine) {
            场景摄像机.enabled = false;
            武器摄像机.enabled = false;
            武器框架.enabled = false;
            听力.enabled = false;
            小地图摄像机.SetActive(false);
            // GetComponentsInChildren includes the root and only active children. The owner's
            // weapon frame sits on 8 and its own model on 9, while remote weapons sit on 9 and
            // remote models on 10.
            foreach (Transform i in 第三人称模型.GetComponentsInChildren<Transform>() ){
                i.gameObject.layer = 10;
            }
            foreach(Transform i in 武器框架.GetComponentsInChildren<Transform>()) {
                i.gameObject.layer = 9;
            }
            foreach(Transform i in this.第三人称武器.GetComponentsInChildren<Transform>()) {
                i.gameObject.layer = 10;
            }
        }
        else if (view.isMine) {
            foreach (Transform i in 第三人称模型.GetComponentsInChildren<Transform>()) {
                i.gameObject.layer = 9;
            }
            foreach (Transform i in 武器框架.GetComponentsInChildren<Transform>()) {
                i.gameObject.layer = 8;
            }
            foreach (Transform i in this.第三人称武器.GetComponentsInChildren<Transform>()) {
                i.gameObject.layer = 9;
            }
        }
	}

}
