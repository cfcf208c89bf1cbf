/// <summary>
/// Skill kinds are numbered from 1, running from FROZEN to CANCONTINUECLEAR as 22. EndGame in
/// PlayerDAO keys its per-skill counts by these values.
/// </summary>
public enum Skill {
	
	FROZEN = 1, 	//冰冻
	BOMB,			//炸弹
	BACK,			//后退
	FIRE,			//火焰
	SLOW,			//缓慢
	COLORCHANGE,	//五颜六色
	ERASE,			//后向消除
	COLORERASE,		//颜色消除
	AJUST,			//发射角度调整
	GOLDPOWER,		//金币增强
	SCOREPOWER,		//分数增强
	TIMEPOEWR,		//时间增强
	CONTINUETIME,	//延续时间
	ERASE2,			//后向2位消除
	COMBOADD,		//连击次数增加
	TIMESPEEDREDUCE,//时间流逝速度减慢
	REBORN,			//重生
	BLESS,			//祝福
	BOMBSCOP,		//炸弹范围减小
	REPLACEBALL,	//替换金刚石
	AUTOPATH,
	CANCONTINUECLEAR
}
