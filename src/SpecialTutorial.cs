/*
 * Runs the special-stage tutorial as a nine-step script. SetUp starts it at step 0, and each
 * "SpecialStepExc" broadcast runs the current step and advances Step, so whoever broadcasts the
 * message sets the pace. Other code reads the static IsSpecialTutorial flag; PathChanger, for
 * example, uses it to choose the tutorial's special list. The last step asks for the normal track
 * and clears the flag.
 */
using UnityEngine;

public class SpecialTutorial : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads; Start resets it and Step.
    /// </summary>
    public static bool IsSpecialTutorial = false;

    public static int Step = -1;
	// Use this for initialization
	void Start ()
    {
        Step = -1;
        IsSpecialTutorial = false;
        Messenger.AddListener("SpecialStepExc", ExcuteStep);
	}

    void OnDestroy()
    {
        Messenger.RemoveListener("SpecialStepExc", ExcuteStep);
    }

    //切换关卡时 进行设置
    public static void SetUp()
    {
        Step = 0;
        IsSpecialTutorial = true;
        Messenger.Broadcast("SpecialStepExc");
    }

    void ShowGood()
    {
        InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.18f, "很好，再发射一颗球，就可以消除整个列表了!", true);
    }

    public void ExcuteStep()
    {
        // Steps past 8 are ignored, so broadcasts after the end do nothing.
        if (Step > 8)
        {
            return;
        }

        switch (Step){
        case 0:
            InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.18f, "请在5个球内尽可能的消除小球", true);
            break;
        case 1:
            InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.18f, "请注意，这里会显示您拥有的5个球", true);
            Messenger<bool>.Broadcast("ShowBallHand", true);
            break;
        case 2:
            InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.18f, "连击数越多，获得的分数越多哦! 下面根据指示发射", true);
            Messenger<bool>.Broadcast("ShowBallHand", false);
            break;
        case 3:
            // Darkens every ball except the fifth, freezes the list and points the hand at that
            // ball; the list needs at least five entries.
            foreach (Monster monster in MonsterListMgr.Instance.GetMyList()){
                monster.Dark(true);
            }
            MonsterListMgr.Instance.GetMyList()[4].Dark(false);
            MonsterListMgr.Instance.OnFrozenByTutorial();
            InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[4].transform.position + new Vector3(0, 80f, -1f));
            break;
        case 4:
            Messenger.Broadcast("FingerMessage");
            InGameUI.Instance.DisHand();
            Invoke("ShowGood", 0.5f);
            break;
        case 5:                        
            // Same as step 3 but for the 11th and 12th balls, so the list needs at least twelve
            // entries.
            MonsterListMgr.Instance.OnFrozenByTutorial();
            foreach (Monster monster in MonsterListMgr.Instance.GetMyList()){
                monster.Dark(true);
            }
            MonsterListMgr.Instance.GetMyList()[10].Dark(false);
            MonsterListMgr.Instance.GetMyList()[11].Dark(false);
            InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[10].transform.position + new Vector3(0, 80f, -1f));
            break;
        case 6:
            InGameUI.Instance.DisHand();
            foreach (Monster monster in MonsterListMgr.Instance.GetMyList()){
                monster.Dark(false);
            }
            // Unfreezes the list once the hand is hidden.
            MonsterListMgr.Instance.DisFrozen();
            break;
        case 7:
            InGameUI.Instance.ShowTalkAt(Vector3.up * Screen.height * 0.18f, "干得漂亮！请继续利用这个技巧吧 !", true);
            break;
        case 8:
            // PathChanger handles this by leaving the bonus round after its effect, while the flag
            // here is cleared at once.
            Messenger<bool>.Broadcast("PathChange", false);
            IsSpecialTutorial = false;
            MonsterListMgr.Instance.DisFrozen();
            break;
        }

        // Step advances after every case that runs, including 8, which leaves Step at 9.
        ++Step;
    }
}
