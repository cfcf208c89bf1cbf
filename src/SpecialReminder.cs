/*
 * Slides the girl, bank and text objects into view when the SpecialReminder message arrives, and
 * hides them after three seconds or on SpecialReminderDone. Start records their starting world
 * positions so that Done can put them back before hiding them, ready for the next tween to local
 * zero. The static IsShowing flag tells other code whether the reminder is up.
 */
using UnityEngine;

public class SpecialReminder : MonoBehaviour
{
    public GameObject girl;

    public GameObject bank;

    public GameObject text;

    public static bool IsShowing;

    Vector3 oriGirl;
    Vector3 oriBank;
    Vector3 oriText;
    // Use this for initialization
    void Start()
    {
        oriGirl = girl.transform.position;
        oriBank = bank.transform.position;
        oriText = text.transform.position;

        // Hides everything at start, so the reminder appears only when a message arrives.
        Done();
        Messenger<string>.AddListener("SpecialReminder", SetUp);

        Messenger.AddListener("SpecialReminderDone", Done);
    }

    void OnDestroy() {
        Messenger<string>.RemoveListener("SpecialReminder", SetUp);
        Messenger.RemoveListener("SpecialReminderDone", Done);
    }

    void SetUp(string message)
    {
        // The argument "d" keeps the previous text. Any other string replaces it, indented by four
        // spaces.
        if (message != "d")
        {
            try
            {
                text.GetComponent<UILabel>().text = "    " + message;
            }
            catch
            {

            }
        }
        IsShowing = true;

        girl.SetActive(true);
        bank.SetActive(true);
        text.SetActive(true);

        iTween.MoveTo(girl, iTween.Hash("position", Vector3.zero, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.3f));
        iTween.MoveTo(bank, iTween.Hash("position", Vector3.zero, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.1f));
        iTween.MoveTo(text, iTween.Hash("position", Vector3.zero, "islocal", true, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.5f, "delay", 0.2f));

        Invoke("Done", 3);
    }

    void Done()
    {
        // Cancels every pending Done call, so one hide covers all earlier SetUp calls.
        CancelInvoke("Done");
        IsShowing = false;

        girl.transform.position = oriGirl;
        bank.transform.position = oriBank;
        text.transform.position = oriText;

        girl.SetActive(false);
        bank.SetActive(false);
        text.SetActive(false);
    }
}
