/*
 * Offers a revive with a five-second countdown measured in real time. SetUp starts the timer and
 * sets the button's price text, and Update shrinks the timer bar and ends the game through OnBack
 * when time runs out. OnReLife revives at once when the player has item 9. Otherwise it starts a
 * purchase and pauses the countdown through shouldWait until a TimeContinue or ReLife message
 * arrives, and ReLife calls OnReLife again.
 */
using UnityEngine;
using UnityEvvira;

public class ReLifePanel : MonoBehaviour
{
    public UISprite timerBar;

    public UISprite itemSpr;

    public UILabel itemText;

    public GameObject textObj;

    private float RelifeTime;

    private float startTime;

    private static int count = 1;

    private bool isGameOver;

    private int relifeType;

    /// <summary>
    /// Pauses the countdown while a purchase is pending. SetUp, TimeContinue and a completed revive
    /// clear it.
    /// </summary>
    private bool shouldWait;

    private bool isBought;

    public UILabel btnLabel;

    private bool isStarted;
    
    public void OnReLife()
    {
        // 判断背包里有没有2048秘药
        Player player = Player.Instance;
        if (player.GetPlayerItem(9) == null)
        {            
            // 如果买过复活
            Goods good = null;
            // Goods 33 is used once IsBuyReborn is set and goods 34 before that, matching the two
            // prices that SetUp shows.
            int id = 33;
            if (!player.IsBuyReborn)
            {
                id = 34;
            }

            good = ResourcesMgr.Instance.GetGoods(id);            

            // Outside test mode, the countdown waits for the purchase result. In test mode, the
            // goods are bought directly and the ReLife broadcast enters this method again at once.
            if (!player.testMode)
            {
                shouldWait = true;
                AndroidPurchaseController.Instance.PurchaseUseCash(good, null);
                return;
            }
            else
            {
                Player.Instance.GetPlayerDao().BuyGoods(player, good);
                Messenger.Broadcast("ReLife");
            }
            return;
        }

        // 复活
        InGameUI.Instance.OnReLife();
        MonsterListMgr.Instance.OnBack();
        ExplosionMgr.Instance.MakeTimeAddPar(Vector3.zero, 30 * GameStateController.Instance.GetRealDeltaTime(), true);
        GameStateController.Instance.SetTIming(true);
        shouldWait = false;
        Player.Instance.GetPlayerDao().UseItem(Player.Instance, 9, 1);
    }

    public void OnBack()
    {
        MonsterListMgr.Instance.OnGameOver();
    }
    
    void Start()
    {
        Debug.Log("count: " + count++);
        RelifeTime = 5;

        // OnDestroy removes these listeners only if Start ran, so a panel that never started does
        // not remove listeners it never added.
        Messenger.AddListener("ReLife", OnReLife);
        Messenger.AddListener("TimeContinue", TimeContinue);

        isStarted = true;
    }

    public void TimeContinue() {
        shouldWait = false;
    }

    void OnDestroy() {
        if (isStarted) {
            Messenger.RemoveListener("ReLife", OnReLife);
            Messenger.RemoveListener("TimeContinue", TimeContinue);
        }
    }

    public void SetUp(bool _isBought = false)
    {
        relifeType = 0;
        // Real time keeps the countdown running even when timeScale is 0.
        startTime = Time.realtimeSinceStartup;
        isGameOver = false;
        timerBar.fillAmount = 1;
        shouldWait = false;
        isBought = _isBought;
        // 判断有没有2048秘药
        if (MonsterListMgr.Instance.ReLifeTime == 1 && !isBought)
        {
            if (Player.Instance.GetPlayerItem(9) != null &&
                Player.Instance.GetPlayerItem(9).Amount > 0)
            {
                relifeType = 0;
            }
            else
            {
                // The gold check is strict: gold equal to the price does not count.
                if (Player.Instance.GetGold() > ResourcesMgr.Instance.GetGoods(33).Price)
                {
                    relifeType = 1;
                }
            }
        }

        if (MonsterListMgr.Instance.ReLifeTime > 1 && !isBought)
        {            
            relifeType = 2;
        }

        string str = string.Empty;
        if (Player.Instance.IsBuyReborn)
        {
            str = "复活\n￥" + ResourcesMgr.Instance.GetGoods(33).Price;
        }
        else
        {
            str = "首次复活\n￥" + ResourcesMgr.Instance.GetGoods(34).Price;
        }

        btnLabel.text = str;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameOver || shouldWait)
        {
            return;
        }
        // 计时，倒数
        float elapsed = Time.realtimeSinceStartup - startTime;

        // Example: 2 seconds in, fillAmount is 1 - 2/5 = 0.6. startTime does not move during a
        // purchase wait, so time spent waiting still counts once the countdown resumes.
        if (elapsed < RelifeTime)
        {
            timerBar.fillAmount = 1 - elapsed / RelifeTime;
        }
        else
        {
            // 进入失败
            isGameOver = true;
            // isGameOver stops further updates, so the game ends only once per SetUp.
            OnBack();
        }
    }
}
