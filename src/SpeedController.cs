/*
 * Eases named speeds toward targets. Each Update, a SpeedController adds mAcc to mSpeed until it
 * reaches mTarSpeed or its time limit passes. It then snaps to the target and broadcasts
 * "SpeedControlDone" with its Name. SpeedControllerMgr owns controllers by name and updates them
 * all with one delta.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedController
{
    float mSpeed; //实际速度
    float mTarSpeed; //目标速度
    float mAcc; //加速度
    float startTime;
    float limitTime;
    public string Name = string.Empty;

    public void Init()
    {
        mSpeed = 0f;
        mTarSpeed = 0f;
        mAcc = 0f;
        startTime = 0f;
        limitTime = 2f;
    }

    public void Init(float _speed, float _acc)
    {
        mSpeed = _speed;
        SetAcc(_acc);
    }

    /// <summary>
    /// With isTarSpeed false the old target stays, so an ongoing ramp continues from the new speed.
    /// </summary>
    public void SetSpeed(float _speed, bool isTarSpeed = true)
    {
        mSpeed = _speed;
        if (isTarSpeed)
        {
            mTarSpeed = _speed;
        }
    }

    public float GetSpeed()
    {
        return mSpeed;
    }

    /// <summary>
    /// Linear ramp: going from 2 to 10 over 4 s gives mAcc 2 per second; time must be nonzero.
    /// </summary>
    public void SetAcc(float tarSpeed, float time)
    {
        mTarSpeed = tarSpeed;
        mAcc = (tarSpeed - mSpeed) / time;
        startTime = Time.time;
        limitTime = time;
    }

    /// <summary>
    /// A zero acceleration becomes -1. The target is +30 for positive input and -30 otherwise, with
    /// a 3 s limit.
    /// </summary>
    public void SetAcc(float _acc)
    {
        mAcc = _acc;
        if (mAcc == 0f)
        {
            mAcc = -1f;
        }

        if (_acc > 0f)
        {
            mTarSpeed = 30f;
        }
        else
        {
            mTarSpeed = -30f;
        }

        startTime = Time.time;
        limitTime = 3.0f;
    }

    public void Update(float delta)
    {
        if (mSpeed != mTarSpeed)
        {
            mSpeed += mAcc * delta;
            // Snaps to the target on reaching or passing it, or once more than limitTime of
            // Time.time has passed since the ramp began, however small delta was.
            if ((mAcc > 0 && mSpeed >= mTarSpeed) || (mAcc < 0 && mSpeed <= mTarSpeed) || Time.time - startTime > limitTime)
            {
                mSpeed = mTarSpeed;
                Messenger<string>.Broadcast("SpeedControlDone",Name);
            }
        }
    }
}

public class SpeedControllerMgr
{
    Dictionary<string, SpeedController> mList = new Dictionary<string, SpeedController>();

    public void AddSC(string name)
    {
        SpeedController sc = new SpeedController();
        sc.Init();
        sc.Name = name;
        // A duplicate name keeps the existing controller and discards the new one.
        if (!mList.ContainsKey(name))
        {
            mList.Add(name, sc);
        }
    }

    public SpeedController GetSC(string name)
    {
        if (mList.ContainsKey(name))
        {
            return mList[name];
        }
        // An unknown name gets a fresh controller that this manager never updates.
        return new SpeedController();
    }

    public void RemoveSC(string name)
    {
        if (mList.ContainsKey(name))
        {
            mList.Remove(name);
        }
    }

    public void Update(float delta)
    {
        // Adding or removing entries during this loop throws, so SpeedControlDone listeners must
        // not call AddSC or RemoveSC synchronously.
        foreach(KeyValuePair<string, SpeedController> item in mList)
        {
            item.Value.Update(delta);
        }
    }


}
