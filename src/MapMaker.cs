/*
 * Publishes the inspector level through the static LevelToMake on start, then calls LevelMgr's
 * CalcPathArray.
 */
using UnityEngine;

public class MapMaker : MonoBehaviour
{
    public int level;

    public static int LevelToMake = 0;

    void Start() {
        LevelToMake = level;
        LevelMgr.Instance.CalcPathArray();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
