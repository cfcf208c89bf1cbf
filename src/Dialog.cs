/*
 * A modal confirm dialog with an OK button and an optional Cancel button. It shows plain text, or
 * the message ResourcesMgr gives for a ResponseException, stores the callbacks, and runs the
 * matching one before hiding itself. Every Open overload ends in SetPosition(2). The OpenSingle
 * overloads call SetPosition(1) after that, so the last call hides Cancel and moves OK to
 * buttonPosition.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {
	public BoxCollider mashBoxCollider;
	public delegate void OKProcess();
	private OKProcess okProcess;
	public delegate void CancelProcess();
	private CancelProcess cancelProcess;
	public UILabel label;

    private Vector3 OkPosition;
    public UIButton OkButton;
    public UIButton CancelButton;
    public Transform buttonPosition;


    void Awake() {
        // Keeps OK's designed position so the two-button layout can restore it after a
        // single-button use.
        OkPosition = OkButton.transform.localPosition;
    }
	// Use this for initialization
	void Start () {
		gameObject.transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenSingle(string text, OKProcess okProcess)
    {
        Open(text, okProcess, null);
        SetPosition(1);
    }
    public void OpenSingle(ResponseException e)
    {
        Open(e, null);
        SetPosition(1);
    }
    public void Open(string text, OKProcess okProcess) {
		Open (text, okProcess, null);
        SetPosition(2);
	}
	public void Open(string text, OKProcess okProcess, CancelProcess cancelProcess) {
		gameObject.SetActive (true);
		label.text = text;
		this.okProcess = okProcess;
		this.cancelProcess = cancelProcess;
        SetPosition(2);
    }
	public void Open(ResponseException e) {
		Open(e, null);
        SetPosition(2);
    }
	public void Open(ResponseException e, OKProcess okProcess) {
		Open (e, okProcess, null);
        SetPosition(2);
    }
	public void Open(ResponseException e, OKProcess okProcess, CancelProcess cancelProcess) {
        gameObject.SetActive (true);
		label.text = ResourcesMgr.Instance.GetErrorMsg(e.ErrorCode, e.ErrorMsg);
		this.okProcess = okProcess;
		this.cancelProcess = cancelProcess;
        SetPosition(2);
    }
	/// <summary>
	/// Callbacks stay stored after closing until the next Open replaces them; a null callback only
	/// closes.
	/// </summary>
	public void Cancel() {
		if (cancelProcess != null) {
			cancelProcess();
		}
		Close ();
	}
	public void OK() {
		if (okProcess != null) {
			okProcess();
		}
		Close ();
	}
	public void Close () {
		gameObject.SetActive (false);
	}
    private void SetPosition(int buttonAmount)
    {
        // Any count other than 1 shows Cancel.
        if (buttonAmount == 1)
        {
            CancelButton.gameObject.SetActive(false);
            OkButton.transform.localPosition = buttonPosition.localPosition;
        }
        else
        {
            CancelButton.gameObject.SetActive(true);
            OkButton.transform.localPosition = OkPosition;
        }
    }

}
