/*
 * Static helpers for frame timing, kind colours and kind checks, random shootable kinds, and stage
 * lookup. The colour table stays empty until InitDic runs, and until then every kind maps to
 * white.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilAlgorithm
{ 
	public static int PUSHKIND = 0;
	public static int RUNKIND = 1;
	public static int KINDCOUNT = 6;
	
    public static float GetDeltaTime(){
		float ret = Time.deltaTime;
		// Capping the delta at 0.033 seconds keeps a slow frame from taking a big step. At 20 fps
		// a delta of 0.05 becomes 0.033.
		if(ret > 0.033f){
			ret = 0.033f;
		}
		return ret;
	}
	
	private static Dictionary<int,Color> colorDic = new Dictionary<int, Color>();
	public static void InitDic(){
		colorDic.Clear();
		colorDic.Add(1, new Color(0.9f,0.4f,0.1f,1f));
		colorDic.Add(2, Color.yellow);
		colorDic.Add(3, new Color(0,0.8f,1,1));
		colorDic.Add(4, Color.red);
		colorDic.Add(5, new Color(0.9f,0,1,1));
		colorDic.Add(6, Color.green);
		colorDic.Add(9, Color.red);
	}
	public static Color GetColorByKind(int kind){
		if(colorDic.ContainsKey(kind)){
			return colorDic[kind];
		}else{
			return Color.white;
		}
	}
	
	public static bool IsNormalBird(int kind){	
		return kind <= KINDCOUNT && kind > 0;
	}
	
	public static int GetRandomKind(){
		List<int> list = MonsterListMgr.Instance.GetShootableMonster();
		// The upper bound is exclusive, so any index in the list can be chosen.
		return list[UnityEngine.Random.Range(0,list.Count)];
	}
	
	public static Stage GetCurStage(  ){

		Stage ret = null;
		// A negative level reads stage 1 of chapter -1 instead of the current chapter.
		if(LevelMgr.Instance.GetCurLevel() < 0 ){
			ret = ResourcesMgr.Instance.GetStage(-1,1);
		}else{
			ret =  ResourcesMgr.Instance.GetStage(LevelMgr.Instance.CurChapter,LevelMgr.Instance.GetCurLevel());
		}
		if(ret == null){
			Debug.LogError("Get stage failed!<<<<");
		}
		return ret;
	}
}
