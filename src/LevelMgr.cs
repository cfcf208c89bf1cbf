using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine.SocialPlatforms;

public class LevelMgr : Singleton<LevelMgr>
{


	static string fileDirectory="GamePath/";
	
	public static LevelMgr Instance{
		get{
			return LevelMgr.mInstance;
		}
		set{
			LevelMgr.mInstance=value;
		}
	
	}
	
	[HideInInspector]public bool logoutEnter=false;

	
	public string LevelToLoad="1";
	
	public int CurChapter=1;
	
	private Vector3[] mPathArray;
	private Vector3[] mPathArrayRing;
	private List<Vector3[]> mPathArrayList=new List<Vector3[]>();
	
	private bool isRing;
	
	//存储当前关卡map路径的文件中，某路径的序号
	private int pathNumber;


	// Use this for initialization
	void Start ()
	{
        if (!Player.Instance.testMode)
        {
            DCAgent.onResume();
        }

        Application.targetFrameRate = 60;
	 }
	
	//use for create path file
     public void CreateFile(string path, string name, string info)
     {
         StreamWriter sw;
         FileInfo file = new FileInfo(path+"//"+ name);
         if (!file.Exists)
         {
             sw = file.CreateText();
         }
         else
         {
             sw = file.AppendText();
         }
         //以行的形式写入信息
         sw.WriteLine(info);
         //关闭流
         sw.Close();
         //销毁流
         sw.Dispose();
     }
	 public void LoadCommonFile(string name)
	 {		
       TextAsset bindata= Resources.Load(fileDirectory+name, typeof(TextAsset)) as TextAsset;

	   Stream stream = new MemoryStream(bindata.bytes);
		StreamReader reader = null;
		try {
			reader = new StreamReader(stream);
		} catch (Exception e) {
			Debug.Log(e.ToString());
		}
		// 开始读取文件，分配存储空间
		string sLine = "";
		List<Vector3> path = new List<Vector3>();
		while ((sLine = reader.ReadLine())!=null) {
			string[] coords = sLine.Split(',');
			path.Add(new Vector3(float.Parse(coords[0]), float.Parse(coords[1]), float.Parse(coords[2])));
		}
		mPathArray = new Vector3[path.Count];
		for (int i = 0; i < path.Count; i++) {
			 mPathArray[i] = path[i];
		}
		 mPathArrayList.Add(mPathArray);
		reader.Close();
		reader.Dispose();
		stream.Close();
		stream.Dispose();
	}
	
	//存储螺旋形的path
    public void LoadSpecialFile(string name)
	 {		
       TextAsset bindata= Resources.Load(fileDirectory+name, typeof(TextAsset)) as TextAsset;

	   Stream stream = new MemoryStream(bindata.bytes);
		StreamReader reader = null;
		try {
			reader = new StreamReader(stream);
		} catch (Exception e) {
			Debug.Log(e.ToString());
		}
		// 开始读取文件，分配存储空间
		string sLine = "";
		List<Vector3> path = new List<Vector3>();
		while ((sLine = reader.ReadLine())!=null) {
			string[] coords = sLine.Split(',');
			path.Add(new Vector3(float.Parse(coords[0]), float.Parse(coords[1]), float.Parse(coords[2])));
		}
		mPathArrayRing = new Vector3[path.Count];
		for (int i = 0; i < path.Count; i++) {
			 mPathArrayRing[i] = path[i];
		}

		reader.Close();
		reader.Dispose();
		stream.Close();
		stream.Dispose();
	}


	 //实时计算path途经的坐标，将这些坐标存到mPathArray数组中
	public void CalcPathArray()
	{
		Vector3[] smallCirclePath = iTweenPath.GetPath("path1");
		
		int distance=Mathf.CeilToInt(iTween.PathLength(smallCirclePath));
		float ratioStep=1.0f/(distance*100f);
		
		int j=0;
		float ratio=0.0f;
		List<Vector3> listPath=new List<Vector3>();

		listPath.Add(smallCirclePath[0]);

		while(ratio<=1)
		{
			ratio+=ratioStep;
			Vector3 pathPoint=iTween.PointOnPath(smallCirclePath,ratio);
			float dis=Vector3.SqrMagnitude(listPath[j]-pathPoint);
			if(dis>=0.9801f && dis<=1.0201f)//lets say it should be 1
			{
				listPath.Add(pathPoint);
				j++;
			}
		}
		
		mPathArray=new Vector3[listPath.Count];

		Debug.Log(listPath.Count+"<<<<<<<");
        Debug.Log(Application.persistentDataPath);
		for(int i=0;i<listPath.Count;i++)
		{
			mPathArray[i]=listPath[i];
			CreateFile(Application.persistentDataPath,"path"+MapMaker.LevelToMake+".txt",mPathArray[i].ToString().Trim(new char[] { '(', ')' }));

        }
	}
	
	/// <summary>
	/// Sets the is ring.
	/// </summary>
	/// <param name="_ring">If set to <c>true</c> _ring.</param>
	public void SetIsRing(bool _ring,int _pathNumber)
	{
		isRing=_ring;
		pathNumber=_pathNumber;
		if (IsNormalLevel())
	        {
	            pathNumber = 0;
		}
	}
	
	/// <summary>
	/// Gets the length of the path.
	/// </summary>
	/// <returns>The path length.</returns>
	public int GetPathLength(int pathId=0)
	{
		if(isRing)
		{
			return mPathArrayRing.Length;
		}
		else if(pathId!=0){
			return mPathArrayList[pathId].Length;
		}else {
			return mPathArrayList[pathNumber].Length;
		}
	}
	
	/// <summary>
	/// Gets the position by step.
	/// </summary>
	/// <returns>The position by step.</returns>
	/// <param name="step">Step.</param>
	public Vector3 GetPosByStep(float step,int pathId=0)
	{
		if(isRing)
		{
			if(step<=0)
			{
				return mPathArrayRing[0];
			}else if (step>=mPathArrayRing.Length)
			{
				return mPathArrayRing[mPathArrayRing.Length-1];
			}
		
			return mPathArrayRing[(int)step];
		}
		else
		{
			if(step<=0)
			{
				if(pathId!=0){
				    return mPathArrayList[pathId][0];
				}
				else
				{
				    return mPathArrayList[pathNumber][0];
				}
			}else if(pathId !=0)
			{
				if (step >= mPathArrayList[pathId].Length)
                {
					return mPathArrayList[pathId][mPathArrayList[pathId].Length - 1];
            }
			}	
			else if (step >= mPathArrayList[pathNumber].Length)
            {
				return mPathArrayList[pathNumber][mPathArrayList[pathNumber].Length - 1];
			}
			
			if(pathId !=0)
			{
				return mPathArrayList[pathId][(int)step];
			}
			else 
			{
			    return mPathArrayList[pathNumber][(int)step];
			}
		}
	}
	
	List<Texture> tList=new List<Texture>();
	
	public void UnLoadAllResource(){
		tList.Clear();
		
		foreach(Texture t in Resources.FindObjectsOfTypeAll(typeof(Texture))){
			if(t.name.Contains("Atlas")||
               t.name.Contains("atlas 21"))
			{
				tList.Add(t);
			}
		}
		
		for(int i=0;i<tList.Count;i++)
		{
			if(tList[i]!=null)
			{
				Resources.UnloadAsset(tList[i]);
				tList[i]=null;
			}
		}
		
		tList.Clear();
		
		Resources.UnloadUnusedAssets();
		
		System.GC.Collect();
	}
	
	public void LoadLevelByLoading(string name)
	{
		this.LevelToLoad=name;
		Debug.Log("zuma loading start");
#if UNITY_IPHONE || UNITY_ANDROID
		Application.LoadLevel("loading");
#else
		Application.LoadLevel("loading");
#endif
		Debug.Log("zuma loading end");
	}
	
	public void LoadNextLevel()
	{
		LoadLevelByLoading(GetNextLevel().ToString());
	}
	
	public void RestartLevel()
	{
		LoadLevelByLoading(LevelToLoad);
	}
	
	public int GetCurLevel()
	{
		int _curLevel=0;
		try{
			_curLevel=int.Parse(Application.loadedLevelName);
		}catch
		{
			
		}
		return _curLevel;
	}
	
	public int GetNextLevel()
	{
		int _nextLevel=1;
		#if UNITY_EDITOR
		_nextLevel=GetCurLevel()+1;
		#else
		_nextLevel=GetCurLevel()+1;
		#endif
		return _nextLevel;
	}
	
	public int GetCurHealthLimit(){
		return 1;
	}
	
	public void LoadPathFile(){

        mPathArrayList.Clear();
        if (Instance.IsEndlessLevel())
        {
            LoadCommonFile("path01");
            LoadCommonFile("path02");
            LoadCommonFile("path03");
            LoadSpecialFile("path00");//ring
        }
        else if (Instance.IsTutorialLevel())
        {
            LoadCommonFile("path01");
        }
        else if (Instance.IsNormalLevel())
        {
            LoadCommonFile("path1" + GetCurLevel());
            try
            {
                LoadCommonFile("path2" + GetCurLevel());
            }
            catch {
            }
        }
	}
	
	public bool IsEndlessLevel()
	{
		return LevelToLoad=="-1";
	}
	
	public bool IsTutorialLevel()
	{
		return LevelToLoad=="-2";
	}
	public bool IsNormalLevel()
	{
		
		return !IsEndlessLevel()&&!IsTutorialLevel();
	}

	void OnApplicationQuit()
	{
		NetworkCommunicationMgr.INSTANCE.Clear ();
	}

    void OnApplicationPause(bool pauseStatus)
    {
        if (!Player.Instance.testMode)
        {
            if (pauseStatus)
            {
                DCAgent.onPause();
            }
            else
            {
                DCAgent.onResume();
            }
        }
    }
}
