/*
 * Shows a badge with the number of claimable tasks. It is recounted on the first frame and
 * whenever Player.updateTaskCount is raised.
 */
using UnityEngine;

public class RewardAmountScript : MonoBehaviour {
	public UILabel label;
	public UISprite background;
	private bool isInited = false;

	void Update () {
		if (!isInited || Player.Instance.updateTaskCount) {
			Refresh ();
			if (Player.Instance.taskCount == 0) {
					Close ();
			} else {
					Open ();
			}
			isInited = true;
			// Clearing the flag prevents a recount on every frame.
			Player.Instance.updateTaskCount = false;
		}
	}

	public void Refresh() {
		int count = 0;
		int sum = 0;
		int chestCount = 0;
		foreach (int taskId in Player.Instance.playerTaskDict.Keys) {
			PlayerTask t = Player.Instance.playerTaskDict [taskId];
			Task task = ResourcesMgr.Instance.GetTask (t.TaskId);
			// count holds finished but unclaimed tasks of any type other than 1; sum adds the
			// activeness of finished, unclaimed type-1 tasks.
			if (task != null && !t.IsComplete && t.Progress >= task.Completion && task.Type != 1) {
				count++;
			}
			if (task != null && task.Type == 1 && !t.IsComplete && t.Progress >= task.Completion) {
				sum += task.Activeness;
			}
		}
		foreach (int taskId in Player.Instance.playerTaskDict.Keys) {
			PlayerTask t = Player.Instance.playerTaskDict [taskId];
			Task task = ResourcesMgr.Instance.GetTask (t.TaskId);
			// A type-1 task with zero activeness counts as a chest once sum reaches its
			// Completion. For example, finished tasks worth 20 and 30 give a sum of 50, which
			// unlocks a chest needing 40.
			if (task != null && sum >= task.Completion && task.Activeness==0 && task.Type==1 && !t.IsComplete) {
				chestCount++;
			}
		}
		Player.Instance.taskCount = count + chestCount;
		if (count + chestCount == 0) {
			Close();
			return;
		}
		Debug.Log ("" + count + "  " + chestCount);
		label.text = "" + (count + chestCount) + "";
	}

	public void Open() {
		background.gameObject.SetActive (true);
		label.gameObject.SetActive (true);
	}

	public void Close() {
		background.gameObject.SetActive (false);
		label.gameObject.SetActive (false);
	}
}
