/*
 * Recolors a list of birds one at a time, with a short delay between each, following a freshly
 * generated pattern of two kinds. ReTideBirds drops one of kinds 1–3 at random and builds kindList
 * with one entry per bird. It then stores the list, resets both cursors and starts the SetOne
 * chain. SetOne recolors the bird at ballIndex and skips non-normal birds without using up a kind.
 * It reschedules itself every 0.03 seconds through Invoke until the end of the list, then clears
 * IsAjusting.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdAjuster : MonoBehaviour {
    /// <summary>
    /// True from ReTideBirds until the SetOne chain finishes.
    /// </summary>
    public bool IsAjusting;
    /// <summary>
    /// ballIndex walks every bird, while kindIndex only advances on normal birds, so it never
    /// passes ballIndex and stays inside kindList.
    /// </summary>
    int ballIndex = 0;
    int kindIndex = 0;
    List<Monster> tmpList = new List<Monster>();
    Dictionary<int, int> kindCounter = new Dictionary<int, int>();
    List<int> kindList = new List<int>();
	// Use this for initialization
    public void ReTideBirds(List<Monster> myList) {
        List<int> tmpNowKind = new List<int>();
        kindList.Clear();
        tmpNowKind.Add(1);
        tmpNowKind.Add(2);
        tmpNowKind.Add(3);
        tmpNowKind.RemoveAt(UnityEngine.Random.Range(0, 3)); //clear one kind

        // The chance starts at 100 and drops by 100 after each repeat, so after a repeat the next
        // pick switches kind. A switch resets it to 100. This tends to give pairs such as
        // 1,1,3,3,1,1.
        float repeatChanceAfterChange =  100f;
        float repeatChanceDrop = 100f;
        float repeatChance = 100f;
        int lastKind = tmpNowKind[0];
        kindList.Add(lastKind);
        for (int i = 1; i < myList.Count; i++)
        {
            if (UnityEngine.Random.Range(0, 100f) < repeatChance)
            {
                kindList.Add(lastKind);
                repeatChance -= repeatChanceDrop;
            }
            else
            {//不随机，循环
                // With two kinds left, j % 2 picks a slot. If that slot holds lastKind, the loop
                // steps to the other slot. It ends within two tries because the two remaining
                // kinds differ.
                int j = UnityEngine.Random.Range(0, tmpNowKind.Count);
                while (true)
                {
                    j %= 2;
                    if (tmpNowKind[j] != lastKind)
                    {
                        kindList.Add(tmpNowKind[j]);
                        break;
                    }
                    else
                    {
                        j++;
                    }
                }
                repeatChance = repeatChanceAfterChange;
            }
            lastKind = kindList[i];
        }
        // Keeps the caller's list itself, so SetOne works on the same list object the caller
        // holds.
        tmpList = myList;
        ballIndex = 0;
        kindIndex = 0;

        IsAjusting = true;
        SetOne();
	}

    private void SetOne() {

        // The chain completes once ballIndex reaches Count - 1, and an empty list ends here at
        // once. If the shooter's current kind is no longer in the pattern, it is switched to the
        // first kind.
        if (ballIndex >= tmpList.Count - 1)
        {
            Debug.Log("SetComplete" + kindList[0]);
            IsAjusting = false;
            if (!kindList.Contains(ShootPoint.Instance.GetNowKind()))
            {
                ShootPoint.Instance.SetNowKind(kindList[0]);
            }
            return;
        }
        else if (!UtilAlgorithm.IsNormalBird(tmpList[ballIndex].GetKind()))
        {
            ballIndex++;
            Invoke("SetOne", 0.03f);
            return;
        }

        tmpList[ballIndex].SetKind(kindList[kindIndex]);
        ExplosionMgr.Instance.MakeColorChangeExp(tmpList[ballIndex].transform.position, kindList[kindIndex]);
        ballIndex++;
        kindIndex++;
        if (ballIndex < tmpList.Count)
        {
            Invoke("SetOne", 0.03f);
        }
        else {
            Debug.Log("SetComplete" + kindList[0]);
            IsAjusting = false;
            if (!kindList.Contains(ShootPoint.Instance.GetNowKind()))
            {
                ShootPoint.Instance.SetNowKind(kindList[0]);
            }
        }
    }
}
