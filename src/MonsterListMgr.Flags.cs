/*
 * Declares the movement flags (speed-up, roll, speed-down, pause) and an attraction counter, which
 * Start resets and Update reads and sets.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class MonsterListMgr : Singleton<MonsterListMgr>
{
    private int numAttrackt;
	public bool IsSpeedUp = false;
	public bool IsRoll = false;
    public bool IsSpeedDown = false;

    public bool Pause = false;


    private static Dictionary<string, int> dn = new Dictionary<string, int>();
}
