/*
 * A debug overlay drawn with immediate-mode GUI each frame. The top toggle shows or hides it.
 * LoadConfig copies settings from the LevelConfig component on the object named "LevelConfig". The
 * fields and toolbars then edit static values that other code can read at any time.
 */
using UnityEngine;

public class LevelDebuger:MonoBehaviour
{
	public static bool UseDebuger = false;
	public static bool NeedTiming = false;
	public static bool HasBoss = false;
	
	public static float LimitTimeConfig = 60;
	public static float TimeDeltaConfig = 1f;
	public static float FireCD = 5;
	public static int FireCount = 1;
	public static BOSSTYPE BossType=BOSSTYPE.STANDING;
	public static FIRETYPE FireType;
	public static float Speed = 1;
	void Start(){}
	void OnGUI()
	{
		UseDebuger = GUI.Toggle(new Rect(10,0,80,30),UseDebuger,string.Empty);
		if(UseDebuger)
		{
			if(GUI.Button(new Rect(10,40,80,30),"LoadConfig"))
			{
				GameObject go = GameObject.Find("LevelConfig");
				// Find returns null when no such object exists, and then the button does nothing.
				if(go != null)
				{
					HasBoss = go.GetComponent<LevelConfig>().HasBoss;
					NeedTiming = go.GetComponent<LevelConfig>().NeedTiming;
					LimitTimeConfig = go.GetComponent<LevelConfig>().LimitTimeConfig;

					TimeDeltaConfig = go.GetComponent<LevelConfig>().TimeDeltaConfig;
					FireCD = go.GetComponent<LevelConfig>().FireCD;
					FireCount = go.GetComponent<LevelConfig>().FireCount;
					BossType = go.GetComponent<LevelConfig>().BossType;
					FireType = go.GetComponent<LevelConfig>().FireType;
				}
			}

			NeedTiming = GUI.Toggle(new Rect(10,240,80,30),NeedTiming,"计时");
			HasBoss = GUI.Toggle(new Rect(10,280,80,30),HasBoss,"Boss");

			// TryParse writes 0 to its out value on failure, so text that does not parse, such as
			// an empty field, sets the value to 0 that frame.
			float.TryParse(GUI.TextField(new Rect(10,80,80,30),LimitTimeConfig.ToString()), out LimitTimeConfig);
			GUI.Label(new Rect(90,80,80,30),"时间限制");

			float.TryParse(GUI.TextField(new Rect(10,120,80,30),TimeDeltaConfig.ToString()), out TimeDeltaConfig);
			GUI.Label(new Rect(90,120,80,30),"时间减少");

			float.TryParse(GUI.TextField(new Rect(10,160,80,30),FireCD.ToString()), out FireCD);
			GUI.Label(new Rect(90,160,80,30),"发射CD");

			int.TryParse(GUI.TextField(new Rect(10,200,80,30),FireCount.ToString()), out FireCount);
			GUI.Label(new Rect(90,200,80,30),"发射数量");

			string[] fireTypeNames = new string[2]{"普通","泡泡"};
			// Toolbar returns the selected button index, which is cast to the enum. With two names
			// only values 0 and 1 can be picked here, and 0 to 2 for the boss below.
			FireType = (FIRETYPE)GUI.Toolbar(new Rect(10,320,210,30),(int)FireType,fireTypeNames);

			string[] bossTypeNames = new string[3]{"移动","固定","闪现"};
			BossType = (BOSSTYPE)GUI.Toolbar(new Rect(10,360,210,30),(int)BossType,bossTypeNames);

			float.TryParse(GUI.TextField(new Rect(10,400,80,30),Speed.ToString()), out Speed);
			GUI.Label(new Rect(90,400,80,30),"移动速度");
		}
	}

}
