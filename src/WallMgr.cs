/*
 * Keeps a list of registered walls without duplicates and tests a monster against them, bouncing
 * its flight direction off the first wall it is near.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallMgr : SingletonDestroyable<WallMgr> {
	List<BumpWall> wallList = new List<BumpWall>();

	public static WallMgr Instance
	{
		get
		{
			return mInstance;
		}
		set
		{
			mInstance = value;
		}
	}
	public void RegeistWall(BumpWall bw)
	{
		if(!wallList.Contains(bw))
		{
			wallList.Add(bw);	
		}
	}

	public void DisregeistWall(BumpWall bw)
	{
		if(wallList.Contains(bw))
		{
			wallList.Remove(bw);	
		}
	}

	public bool CheckWallCollsion(Monster m,ref Vector3 flyDir)
	{
		bool hitWall = false;
		Vector3 mPos = m.transform.position;
		int i = 0;
		for(i = 0; i<wallList.Count;i++)
		{
			Vector3 wallPos = wallList[i].transform.position;
			// Compares squared distances: a monster 40 units away gives 1600, under 2500, and
			// hits; the first such wall in list order is used.
			if((mPos - wallPos).sqrMagnitude < 50.0f*50.0f)
			{
				hitWall = true;
				break;
			}
		}
		Vector3 refDir = Vector3.up;
		if(hitWall)
		{
			refDir = wallList[i].transform.up;
			// Mirrors the direction about that wall's up axis; on a miss flyDir is left unchanged.
			flyDir = Vector3.Reflect(flyDir,refDir);
		}


		return hitWall;
	}
}
