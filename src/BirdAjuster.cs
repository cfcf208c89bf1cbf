using UnityEngine;
using System.Collections.Generic;

public class BirdAjuster : MonoBehaviour {
    public bool IsAjusting;
    int i = 0;
    int j = 0;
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

        float notSd =  100f;
        float rand1 = 100f;
        float rand2 = 100f;
        int lastKind = tmpNowKind[0];
        kindList.Add(lastKind);
        for (int i = 1; i < myList.Count; i++)
        {
            if (UnityEngine.Random.Range(0, 100f) < rand2)
            {
                kindList.Add(lastKind);
                rand2 -= rand1;
            }
            else
            {//不随机，循环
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
                rand2 = notSd;
            }
            lastKind = kindList[i];
        }
        tmpList = myList;
        i = 0;
        j = 0;

        IsAjusting = true;
        SetOne();
	}

    private void SetOne() {

        if (i >= tmpList.Count - 1)
        {
            Debug.Log("SetComplete" + kindList[0]);
            IsAjusting = false;
            if (!kindList.Contains(ShootPoint.Instance.GetNowKind()))
            {
                ShootPoint.Instance.SetNowKind(kindList[0]);
            }
            return;
        }
        else if (!UtilAlgorithm.IsNormalBird(tmpList[i].GetKind()))
        {
            i++;
            Invoke("SetOne", 0.03f);
            return;
        }

        tmpList[i].SetKind(kindList[j]);
        ExplosionMgr.Instance.MakeColorChangeExp(tmpList[i].transform.position, kindList[j]);
        i++;
        j++;
        if (i < tmpList.Count)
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
