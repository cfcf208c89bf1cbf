/*
 * Runs the scripted tutorial as a numbered Step that each "StepAdd" message advances by one. For
 * each step, a switch freezes or releases monsters, dims them, shows hint text and points the
 * shooter. Touches are filtered by step: talk steps advance on any tap, aiming steps let a shot
 * through only if it points near a target, and practice steps pass input straight to ShootPoint.
 * Reaching step 13 ends the tutorial.
 */
using UnityEngine;

public class TutorialMgr : MonoBehaviour {
	public ParticleSystem changePar;
	public GameObject pauseUI;
	public GameObject skillUI1;
	public GameObject skillUI2;
	public GameObject skillUI3;
	public GameObject skillProgUI;
	public GameObject uiHand;
	public GameObject inGameHand;
	public GameObject panelObj;
	public Transform firstT;
	public Transform secondT;
	public UILabel talkingLabel;

	private bool isBlockControl = false;

	/// <summary>
	/// Static and public, so one value serves every instance; in this file it only rises, by one
	/// per StepAdd.
	/// </summary>
	public static int Step;
	// Use this for initialization
	void Start () {
		pauseUI.gameObject.SetActive(false);
		skillUI1.gameObject.SetActive(false);
		skillUI2.gameObject.SetActive(false);
		skillUI3.gameObject.SetActive(false);
		skillProgUI.gameObject.SetActive(false);
		uiHand.SetActive(false);
		inGameHand.SetActive(false);
		Messenger.AddListener("StepAdd",StepAdd);
		DisLabel();
		// Starts one below the first case, so the StepAdd broadcast just below moves it to -2, the
		// welcome text.
		Step = -3;
		Messenger.Broadcast("StepAdd");
	}

	void OnFingerUp(FingerEvent e)
	{
		Vector3 vecMouseToCenter = e.Position - new Vector2(Screen.width/2f,Screen.height/2f);
		// Steps 1 and 5 accept a shot only if its direction is within 10 degrees of a point 25
		// path steps behind the first or fifth monster; any other release cancels the press.
		if(Step == 1||Step == 5)
		{
			Vector3 posEnd;
			if(Step == 1)
			{
				posEnd = LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[0].GetStep()-25,0);
			}
			else
			{
				posEnd = LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[4].GetStep()-25,0);				
			}
			posEnd.z = 0;
			Vector3 vecShootTarget = vecMouseToCenter - ShootPoint.Instance.transform.position;
			Vector3 vecAngleMin = posEnd - ShootPoint.Instance.transform.position;

			vecShootTarget.Normalize();
			vecAngleMin.Normalize();
			if(Vector3.Angle(vecShootTarget,vecAngleMin)<10)
			{
				ShootPoint.Instance.OnFingerUp( e );
				MonsterListMgr.Instance.WaveRest(2);
			}
			else
			{
				ShootPoint.Instance.CancelButtonPress();
			}
		}
		// Steps 9 and 10 pass every release through without an angle check.
		if(Step > 8 && Step < 11)
		{
			ShootPoint.Instance.OnFingerUp( e );
		}
	}
	void OnFingerDown(FingerEvent e)
	{
		DisLabel();
		// Below 0 and above 10 are talk steps, so any tap moves on: two taps at -2 reach 0, and
		// taps at 11 and 12 reach 13, which ends the tutorial.
		if(Step < 0 || Step > 10)
		{
			StepAdd();
		}
		// Only steps 4 and 10 forward the press to the shooter.
		if(Step == 4 || Step == 10)
		{
			ShootPoint.Instance.OnFingerDown( e );	
		}
	}


	void OnDestroy()
	{
		Messenger.RemoveListener("StepAdd",StepAdd);
	}

	void ShowLabel(string text,Transform trans)
	{
		panelObj.SetActive(true);
		panelObj.transform.position = trans.transform.position;
		talkingLabel.text = text;
	}
	void DisLabel()
	{
		panelObj.SetActive(false);
	}
	void Zan()
	{
		ShowLabel("太棒了!连消可以获得更高的积分,这是获得高分数的重要手段!",firstT);
	}

	void StepAdd()
	{
		Step++;

		// Within this file, steps 0 to 10 end only through a StepAdd broadcast, not through taps;
		// step 7 has no case and changes nothing.
		switch(Step)
		{
			case -2:
			MonsterListMgr.Instance.OnFrozenByTutorial();
			ShowLabel("欢迎来到星星祖玛的世界!",firstT);
			break;

			case -1:
			ShowLabel("我是星星公主小千,让我来教你如何进行游戏吧!",firstT);
			break;

			case 0:
			MonsterListMgr.Instance.DisFrozen();
			break;

			case 1:
			MonsterListMgr.Instance.OnFrozenByTutorial();
			ShowLabel("首先,发射小球致3个以上的小球相连时,即可产生消除",firstT);
			ShootPoint.Instance.RotateToPos(MonsterListMgr.Instance.GetMyList()[0].transform.position);
			// Indexes the monster list directly, so the list must hold at least three monsters
			// here and six by step 4.
			MonsterListMgr.Instance.GetMyList()[2].Dark(true);			
			InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[0].transform.position + new Vector3(0,80,-1));
			break;

			case 2:
			MonsterListMgr.Instance.GetMyList()[2].Dark(false);
			InGameUI.Instance.DisHand();
			break;

			case 3:
			ShootPoint.Instance.SetNowKind(3);
			ShootPoint.Instance.SetNextKind(1);
			break;

			case 4:
			ShowLabel("Nice!点击角色,可以切换当前的小球颜色哦!",firstT);
			foreach(Monster m in MonsterListMgr.Instance.GetMyList())
			{
				m.Dark(true);				
			}
			MonsterListMgr.Instance.OnFrozenByTutorial();
			InGameUI.Instance.ShowHandAt(ShootPoint.Instance.transform.position + new Vector3(0,80,-1));		
			ShootPoint.Instance.RotateToPos(MonsterListMgr.Instance.GetMyList()[4].transform.position);
			break;

			case 5:
			ShowLabel("将小球发射到合适的位置,就可以造成连消呢",firstT);
			MonsterListMgr.Instance.GetMyList()[4].Dark(false);
			MonsterListMgr.Instance.GetMyList()[5].Dark(false);

			InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[4].transform.position + new Vector3(0,80,-1));		
			break;

			case 6:
			// Zan shows the praise text two seconds after this step begins.
			Invoke("Zan",2);
			foreach(Monster m in MonsterListMgr.Instance.GetMyList())
			{
				m.Dark(false);
			}		
			InGameUI.Instance.DisHand();
			break;

			case 8:
			ShowLabel("情况不妙时,可以尝试使用技能",firstT);
			MonsterListMgr.Instance.OnFrozenByTutorial();
			foreach(Monster m in MonsterListMgr.Instance.GetMyList())
			{
				m.Dark(true);				
			}		
			skillUI3.gameObject.SetActive(true);
			InGameUI.Instance.RefreshText();
			uiHand.SetActive(true);
			break;

			case 9:
			foreach(Monster m in MonsterListMgr.Instance.GetMyList())
			{
				m.Dark(false);				
			}		
			uiHand.SetActive(false);	
			GameStateController.Instance.SetTicking(false);
			break;

			case 10:
			ShowLabel("下面轮到你来试一试身手啦!",firstT);			
			break;
			case 11:
			ShowLabel("当时间完全消失,或者小球到达终点,游戏就会结束.",firstT);
			MonsterListMgr.Instance.OnFrozenByTutorial();
			GameStateController.Instance.SetTicking(false);
            break;

			case 12:
			MonsterListMgr.Instance.OnFrozenByTutorial();
			GameStateController.Instance.SetTicking(false);
			ShowLabel("尽量在结束前,获得更高的分数吧!",firstT);
			break;

			case 13:
			Over();
			break;
		}
	}

	void Over()
	{
		// Records the guide as done only if it is not done yet, then ends the round through the
		// lost path with true.
		if(!Player.Instance.GuideDone)
		Player.Instance.GetPlayerDao().DoneNewerGuide(Player.Instance);
		MonsterListMgr.Instance.OnGameLost(true);
	}

	void Update()
	{
	}
}
