/*
 * Holds one friend's leaderboard data in a mutable object whose private fields each sit behind a
 * plain get/set property pair, with no validation or range checks. Only the LiveSendStatus getter
 * adds logic, and it changes stored state when read, so the order of reads and writes matters for
 * that field.
 */
using System;

public class PlayerFriend
{
    private string playerId;            //用户ID
    private string name;                        //用户名称
    private string headImg;                     //用户头像
    private int rank;                           //玩家排名
    private int score;                            //总积分
    private int cannonId;                       //炮台ID
    private int cannonLevel;                    //炮台等级
    private int lastWeekScore;                 //上周积分
    private int dailyScore;                     //今日积分
    private int liveSendStatus;                 //亲密赠送状态
    private int lastDailyScore; //前一日积分
    private DateTime sendTime;                  //发送时间

    /// <summary>
    /// The parameterless constructor leaves every field at its default: strings null, ints 0, and
    /// SendTime as DateTime.MinValue, so callers fill the record through the setters.
    /// </summary>
    public PlayerFriend()
    {
    }

    /// <summary>
    /// 玩家ID
    /// </summary>
    public string PlayerId
    {
        get { return playerId; }
        set { playerId = value; }
    }
    /// <summary>
    /// 玩家姓名
    /// </summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// 玩家头像 URL
    /// </summary>
    public string HeadImg
    {
        get { return headImg; }
        set { headImg = value; }
    }

    /// <summary>
    /// 玩家总积分
    /// </summary>
    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    /// <summary>
    /// 玩家上周积分
    /// </summary>
    public int LastWeekScore
    {
        get { return lastWeekScore; }
        set { lastWeekScore = value; }
    }

    public int CannonId
    {
        get { return cannonId; }
        set { cannonId = value; }
    }

    /// <summary>
    /// 玩家炮台等级
    /// </summary>
    public int CannonLevel
    {
        get { return cannonLevel; }
        set { cannonLevel = value; }
    }

    /// <summary>
    /// 是否玩家已经活动赠送的活力值
    /// </summary>
    public int LiveSendStatus
    {
        // Reading rewrites a stored 0 as 1 in the field itself, so no later read can return 0; for
        // example, setting 0 then reading yields 1, while other values such as 2 pass through
        // unchanged.
        get
        {
            if(liveSendStatus == 0){
                liveSendStatus = 1; //0表示好友列表中没有数据，1才表示都没有赠送
            }
            return liveSendStatus; 
        }
        set { liveSendStatus = value; }
    }

    /// <summary>
    /// 玩家排名
    /// </summary>
    public int Rank
    {
        get { return rank; }
        set { rank = value; }
    }

    /// <summary>
    /// 发送活力值时间
    /// </summary>
    public DateTime SendTime
    {
        get { return sendTime; }
        set { sendTime = value; }
    }

    public int DailyScore
    {
        get { return dailyScore; }
        set { dailyScore = value; }
    }

    public int LastDailyScore
    {
        get { return lastDailyScore; }
        set { lastDailyScore = value; }
    }
}
