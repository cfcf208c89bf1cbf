using UnityEngine;

public class NoticeModuleScript : BaseModuleScript {
	private  Vector3 initPosition;
	public GameObject topObj;
	// Use this for initialization
	void Start() {
		initPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void Open() {
		Player.Instance.isShowNotice = true;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
	}

	public override void Close() {
		transform.localPosition = initPosition;
		gameObject.SetActive(false);
	}
}
