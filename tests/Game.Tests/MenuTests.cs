// In "MainScene": stage map, prepare panel, lives, endless, shop, gold and gift packs,
// cannons and the role dialog, each on a new guest account of its own, through the game's classes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : IDisposable
	{
		// A new guest account (1000 gold, 20 diamonds, 5 lives, cannon 1) in the main menu, the finger up.
		static void Fresh(string device)
		{
			Session.Guest(device);
			Session.Do("up 0 0");
		}

		// No account of these tests stays logged in: the others log in the shared guest again.
		public void Dispose()
		{
			if (Session.Scene == "MainScene") Session.Do("up 0 0");
			Session.SignedOut("test-device");
		}

		static Player P { get { return Player.Instance; } }
		static LevelChooseController Map { get { return Session.Script<LevelChooseController>(); } }
		static Dialog MainDialog { get { return Session.Script<MainSceneScript>().dialog; } }


		// Buys goods through the player's DAO, as the shop does (goods 1: 2000 gold for 10 diamonds).
		static void Buy(int goodsId, int times)
		{
			for (int i = 0; i < times; i++) P.GetPlayerDao().BuyGoods(P, ResourcesMgr.Instance.GetGoods(goodsId));
		}

		static void ReenterMainScene()
		{
			Session.Do("call LevelMgr LoadLevelByLoading MainScene");
			Session.Until(() => Session.Scene == "loading", 2, "loading");
			Session.Until(() => Session.Scene == "MainScene", 5, "MainScene");
			Session.Run(0.5f);
		}

		static void ShortOf(string message)
		{
			Session.Until(() => MainDialog.gameObject.activeSelf, 5, "the dialog");
			Assert.Equal(message, MainDialog.label.text);
			Session.Do("call Dialog OK");
			Session.Run(0.2f);
		}

		static bool Chosen(BuyModuleTitleButtonScript tab) { return tab.choiceBackground.gameObject.activeSelf; }

		// A persisted data file that does not parse is let go of, not left open.
		[Fact]
		public void AMalformedPersistedFileIsClosed()
		{
			Session.Prepare();
			string path = Path.Combine(Application.persistentDataPath, "broken.xml");
			File.WriteAllText(path, "<notices>");
			Assert.ThrowsAny<System.Xml.XmlException>(() => XmlUtil.LoadXmlFile("broken"));
			new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
			File.Delete(path);
		}

		// Stars of the played stages, the next stage open, the rest locked, the star total and
		// the chapter door; an open stage opens the prepare panel, a locked one does nothing.
		[Fact]
		public void StageMapShowsOpenStagesStarsAndDoors()
		{
			Fresh("m1-map");
			int[] stars = { 3, 1 };
			for (int stage = 1; stage <= stars.Length; stage++)
			{
				P.GetPlayerDao().StartGame(P, 1, stage);
				P.GetPlayerDao().EndGame(P, P.GameId, 1, stage, stars[stage - 1], 10000, 0, 1, new Dictionary<Skill, int>(), new Dictionary<string, int>());
			}
			ReenterMainScene();

			LevelChooseController map = Map;
			Assert.Equal("3", map.buttons[0].myAnim.CurrentClip.name);
			Assert.Equal("1", map.buttons[1].myAnim.CurrentClip.name);
			Assert.Equal("0", map.buttons[2].myAnim.CurrentClip.name);
			Assert.Equal("lock", map.buttons[3].myAnim.CurrentClip.name);
			Assert.Equal("4/288", map.chapterStar.label.text);
			Assert.Equal("door1", map.chapters[0].CurrentClip.name);

			Session.Do("tap LevelButton4");
			Session.Run(0.2f);
			Assert.False(map.preparePanel.gameObject.activeSelf);
			Session.Do("tap LevelButton1");
			Session.Run(0.2f);
			Assert.True(map.preparePanel.gameObject.activeSelf);
			Assert.Equal("第 1 关", map.preparePanel.LevelText.text);
			Assert.All(map.preparePanel.stars, s => Assert.True(s.gameObject.activeSelf));

			Session.Do("call PreparePanel OnBack");
			Session.Run(0.2f);
			Session.Do("tap Chapter1");
			Assert.Equal("收集18颗星星开启下一章节", map.dialog.label.text);
		}

		// The stage's description and goods; an item bought for gold; short of gold the dialog
		// leads to the gold packs.
		[Fact]
		public void PreparePanelBuysAnItemAndShortOfGoldOpensGoldPacks()
		{
			Fresh("m1-prepare");
			Session.Do("tap LevelButton2");
			Session.Run(0.2f);
			Assert.False(Map.preparePanel.gameObject.activeSelf);
			Session.Do("tap LevelButton1");
			Session.Run(0.2f);
			PreparePanel panel = Map.preparePanel;
			Assert.Equal("目标\n消除所有小球", panel.descriptionText.text);
			// Every line of a description of two pairs, from level 1's stage file in the device's storage,
			// which the game reads before the shipped one.
			string file = Path.Combine(Application.persistentDataPath, "stage_1_1.xml");
			File.WriteAllText(file, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "data", "stage_1_1.xml")).Replace("目标|消除所有小球", "目标|消除所有小球|提示|小心泡泡"));
			try { panel.SetUp(1); }
			finally { File.Delete(file); }
			Assert.Equal("目标\n消除所有小球\n提示\n小心泡泡", panel.descriptionText.text);
			SkillButton bomb = panel.skillButton[1];
			Assert.Equal("300", bomb.moneyLabel.text);
			Assert.Equal("3", bomb.amountLabel.text);

			bomb.buyButton();
			Assert.Equal(700, P.Gold);
			Assert.Equal("4", bomb.amountLabel.text);
			Assert.Equal("700", Session.Script<GoldInfosScript>().goldLabel.text);

			bomb.buyButton();
			bomb.buyButton();
			bomb.buyButton();
			Assert.Equal(100, P.Gold);
			Assert.Equal("6", bomb.amountLabel.text);
			ShortOf("金币不足");
			Assert.Equal(3, Map.goldItemMgr.grid.GetComponentsInChildren<GoldItem>().Length);
		}

		// OnStart spends a life and loads the stage's scene; with no lives the buy-lives dialog.
		[Fact]
		public void StartingAStageSpendsALifeAndWithoutLivesAsksToBuy()
		{
			Fresh("m1-start");
			Session.Do("tap LevelButton1");
			Session.Run(0.2f);
			Session.Do("call PreparePanel OnStart");
			Assert.Equal(4, P.Live);
			Assert.Equal("4", Session.Script<LiveInfosScript>().amountLabel.text);
			Session.Until(() => Session.Scene == "loading", 5, "loading");
			Session.Until(() => Session.Scene == "1", 5, "level 1");

			ReenterMainScene();
			while (P.Live > 0) P.GetPlayerDao().StartGame(P, 1, 1);
			Session.Do("up 0 0");
			Session.Do("tap LevelButton1");
			Session.Run(0.2f);
			Session.Do("call PreparePanel OnStart");
			Assert.True(Map.buyLiveDialog.gameObject.activeSelf);
			Assert.Equal("体力不足，你确定要补充满体力？", Map.buyLiveDialog.tipLabel.text);
			Session.Run(2);
			Assert.Equal("MainScene", Session.Scene);
		}

		// At the maximum the "full" message and no purchase; below it goods 44 goes to billing,
		// which stays unpaid: lives unchanged; a life comes back every 20 minutes.
		[Fact]
		public void BuyLivesAtMaximumSaysFullElseStaysUnpaid()
		{
			Fresh("m1-lives");
			BuyLiveDialog dialog = Map.buyLiveDialog;
			dialog.Open();
			Session.Run(0.1f);
			string log = Session.Logged(() => { dialog.BuyLive(); Session.Run(0.2f); });
			Assert.DoesNotContain("iapPay", log);
			Assert.Equal("体力已经到达最大值，不能购买。", MainDialog.label.text);
			Assert.True(dialog.gameObject.activeSelf);
			Session.Do("call Dialog OK");

			P.GetPlayerDao().StartGame(P, 1, 1);
			log = Session.Logged(() => { dialog.BuyLive(); Session.Run(0.3f); });
			Assert.Contains("iapPay(200, 补满体力, zuma044)", log);
			Assert.Equal(4, P.Live);
			Assert.False(dialog.gameObject.activeSelf);
			Assert.False(MainDialog.gameObject.activeSelf);

			// 30 minutes after a life was spent: one life back, the 10 minutes over count on.
			P.GetPlayerDao().StartGame(P, 1, 1);
			P.LiveUpdateTime = DateTime.Now.AddMinutes(-30);
			Session.Run(0.5f);
			Assert.Equal(4, P.Live);
			Assert.StartsWith("9:", Session.Script<LiveInfosScript>().timeLabel.text);
		}

		// Solo and PK preparation list the cannon and the items; an item bought; StartGame spends a
		// life and loads the endless level "-1".
		[Fact]
		public void EndlessPreparationBuysAnItemAndStartsLevelMinus1()
		{
			Fresh("m1-endless");
			Session.Do("call MainSceneScript OpenPKPreparedModule");
			PreparedModuleScript module = Session.Script<PreparedModuleScript>();
			Assert.Equal("font-pk", module.modeSprite.spriteName);
			Session.Do("call MainSceneScript ClosePreparedModule");
			Session.Do("call MainSceneScript OpenSoloPreparedModule");
			Session.Run(0.2f);
			Assert.Equal("font-solo", module.modeSprite.spriteName);
			Assert.Equal("青蛙炮", module.preparedCannonInfo.nameLabel.text);
			Assert.Equal("LV.1", module.preparedCannonInfo.levelLabel.text);
			PreparedItemInfo[] items = module.preparedItemInfoMgr.GetComponentsInChildren<PreparedItemInfo>();
			Assert.Equal(new[] { "500", "300", "300", "300", "10" }, Array.ConvertAll(items, i => i.priceLabe.text));

			items[1].Buy();
			Session.Until(() => P.Gold == 700, 5, "the frozen item bought");
			Session.Run(0.7f);
			Assert.Equal("4", items[1].amountLabel.text);
			Assert.Equal("700", Session.Script<GoldInfosScript>().goldLabel.text);

			Session.Do("call PreparedModuleScript StartGame");
			Session.Until(() => P.Live == 4, 5, "a life spent");
			Session.Until(() => Session.Scene == "-1", 10, "level -1");
		}

		// The tabs list goods.xml's goods; diamonds buy gold ("you bought"); cash goods go to
		// billing and stay unpaid; short of diamonds the dialog switches to the diamond tab.
		[Fact]
		public void ShopTabsBuyWithDiamondsAndLeaveCashUnpaid()
		{
			Fresh("m1-shop");
			Session.Do("call MainSceneScript OpenBuyGoldModule");
			Session.Run(0.2f);
			BuyModuleScript shop = Session.Script<BuyModuleScript>();
			TitleMgr tabs = shop.titleMgr;
			Assert.True(Chosen(tabs.goldButton));
			Assert.False(Chosen(tabs.diamondButton));
			ItemInfo[] gold = shop.itemInfoMgr.GetComponentsInChildren<ItemInfo>();
			Assert.Equal(new[] { "X 2000", "X 11000", "X 24000" }, Array.ConvertAll(gold, i => i.amountLabel.text));

			gold[0].Buy();
			Session.Until(() => P.Diamond == 10, 5, "gold bought");
			Session.Run(0.1f);
			Assert.Equal(3000, P.Gold);
			Assert.Equal("你购买了[FFFF00]金币x2000", gold[0].feedbackDialog.label.text);

			Session.Do("click diamondButton");
			Session.Run(0.1f);
			Assert.True(Chosen(tabs.diamondButton));
			ItemInfo[] diamonds = shop.itemInfoMgr.GetComponentsInChildren<ItemInfo>();
			Assert.Equal(new[] { "X 10", "X 60", "X 130" }, Array.ConvertAll(diamonds, i => i.amountLabel.text));
			string log = Session.Logged(() => { diamonds[1].Buy(); Session.Run(0.3f); });
			Assert.Contains("iapPay(600, 60钻石, zuma012)", log);
			Assert.Equal(10, P.Diamond);

			Session.Do("click goldButton");
			Session.Run(0.1f);
			shop.itemInfoMgr.GetComponentsInChildren<ItemInfo>()[1].Buy();
			ShortOf("钻石不足");
			Assert.True(Chosen(tabs.diamondButton));
			Assert.Equal(3000, P.Gold);
		}

		// A gold pack and the starter and value packs go to billing, unpaid: nothing granted.
		[Fact]
		public void GoldAndGiftPacksStayUnpaid()
		{
			Fresh("m1-packs");
			Map.goldItemMgr.Open();
			Session.Run(0.2f);
			GoldItem[] packs = Map.goldItemMgr.grid.GetComponentsInChildren<GoldItem>();
			Assert.Equal("￥10", packs[0].priceLabel.text);
			string log = Session.Logged(() => { packs[0].BuyGold(); Session.Run(0.3f); });
			Assert.Contains("iapPay(1000, 2000金币, zuma001)", log);
			Assert.DoesNotContain("ERROR", log);

			Session.Do("call LocalButtonMgr OpenNewGiftDialog");
			Assert.Equal("新手礼包", Map.buyGiftDialog.title.text);
			log = Session.Logged(() => { Session.Do("call BuyGiftDialog Buy"); Session.Run(0.3f); });
			Assert.Contains("iapPay(100, 新手礼包, zuma045)", log);
			Session.Do("call LocalButtonMgr OpenOverFlowGiftDialog");
			Assert.Equal("超值礼包", Map.buyGiftDialog.title.text);
			log = Session.Logged(() => { Session.Do("call BuyGiftDialog Buy"); Session.Run(0.3f); });
			Assert.Contains("iapPay(600, 超值礼包, zuma046)", log);

			Assert.Equal(1000, P.Gold);
			Assert.Equal(20, P.Diamond);
			Assert.Equal(3, P.GetPlayerItem(4).Amount);
		}

		// Browse to a cannon not owned, buy it with gold, upgrade it short of gold, browse back to
		// an owned one, which is selected.
		[Fact]
		public void CannonsBrowseBuyAndSelect()
		{
			Fresh("m1-cannons");
			Buy(1, 2);
			Session.Do("call MainSceneScript OpenCannonModule");
			Session.Run(0.2f);
			CannonModuleScript cannons = Session.Script<CannonModuleScript>();
			Assert.Equal("青蛙炮", cannons.cannonInfo.cannonNameLabel.text);
			Assert.False(cannons.leftButton.activeSelf);
			cannons.RightButton();
			Assert.Equal("火焰炮", cannons.cannonInfo.cannonNameLabel.text);
			Assert.Equal("5000", cannons.buyButton.priceLabel.text);
			Assert.Equal("font-buy-pink", cannons.buyButton.fontSprite.spriteName);
			Assert.Equal(1, P.CurCannonId);

			cannons.ConfirmButton();
			Assert.Equal(0, P.Gold);
			Assert.NotNull(P.GetPlayerCannon(2));
			Assert.Equal(2, P.CurCannonId);
			Assert.Equal("font-levelup", cannons.buyButton.fontSprite.spriteName);
			Assert.Equal("1000", cannons.buyButton.priceLabel.text);

			cannons.ConfirmButton();
			ShortOf("金币不足");
			Assert.True(Map.goldItemMgr.gameObject.activeSelf);
			Assert.Equal(1, P.GetPlayerCannon(2).Level);

			cannons.LeftButton();
			Assert.Equal(1, P.CurCannonId);
			Session.Do("call MainSceneScript CloseCannonModule");
			Session.Run(0.1f);
			Assert.Equal("btn_cannon_1", Session.Script<LocalButtonMgr>().cannonBtnSprite.spriteName);
		}

		// The rule: the price shown is cannons.xml's for the next level, and it is what the upgrade
		// costs, up to the last level; the skill values follow the level.
		[Fact]
		public void UpgradePriceShownIsWhatTheNextLevelCosts()
		{
			Fresh("m1-upgrade");
			Buy(1, 2);
			Session.Do("call MainSceneScript OpenCannonModule");
			Session.Run(0.2f);
			CannonModuleScript cannons = Session.Script<CannonModuleScript>();
			int[] price = { 0, 0, 500, 1000, 1500, 2000 };
			string[] bombPower = { "", "1%", "2%", "3%", "4%", "5%" };
			for (int level = 1; level < 5; level++)
			{
				Assert.Equal("LV." + level, cannons.cannonSkillInfo.levelLabel.text);
				Assert.Equal(bombPower[level], cannons.cannonSkillInfo.value1.text);
				Assert.Equal(price[level + 1].ToString(), cannons.buyButton.priceLabel.text);
				int gold = P.Gold;
				cannons.ConfirmButton();
				Assert.Equal(gold - price[level + 1], P.Gold);
			}
			Assert.Equal(5, P.GetCurPlayerCannon().Level);
			Assert.Equal("LV.MAX", cannons.cannonSkillInfo.levelLabel.text);
			Assert.Equal("5%", cannons.cannonSkillInfo.value1.text);
			Assert.False(cannons.buyButton.gameObject.activeSelf);
		}

		// The role dialog covers the map; an owned cannon is chosen by a tap, another bought with
		// gold, a third short of gold leads to the gold packs.
		[Fact]
		public void RoleDialogChoosesAndBuysCannons()
		{
			Fresh("m1-roles");
			Buy(1, 2);
			RoleMgr roles = Session.Script<RoleMgr>();
			roles.Open();
			Session.Do("up 0 0");
			Session.Do("tap LevelButton1");
			Session.Run(0.2f);
			Assert.False(Map.preparePanel.gameObject.activeSelf);

			Role first = roles.grid.GetComponentsInChildren<Role>()[0];
			Assert.Equal("火焰炮", first.nameLable[1].text);
			Assert.Equal("5000", first.roleBuyButtons[1].priceLabel.text);
			Assert.DoesNotContain("Exception", Session.Logged(delegate { Session.Do("tap Role2"); }));
			Assert.Equal(1, P.CurCannonId);

			first.BuyCannon2();
			Session.Run(0.1f);
			Assert.Equal(0, P.Gold);
			Assert.Equal("0", Session.Script<GoldInfosScript>().goldLabel.text);
			Assert.Equal(2, P.CurCannonId);
			Assert.False(first.buyButton[1].gameObject.activeSelf);
			Assert.True(first.bgSprite[1].gameObject.activeSelf);
			Session.Do("tap Role1");
			Session.Run(0.1f);
			Assert.Equal(1, P.CurCannonId);
			Assert.True(first.bgSprite[0].gameObject.activeSelf);

			first.BuyCannon3();
			ShortOf("金币不足");
			Assert.True(Map.goldItemMgr.gameObject.activeSelf);
			Assert.Null(P.GetPlayerCannon(3));
		}

		// The short-of-money branches: each names the currency missing and opens the shop for it.
		[Fact]
		public void ShortOfMoneyOpensTheShopForTheMissingCurrency()
		{
			Fresh("m1-short");
			Buy(1, 2);
			Buy(62, 1);
			Assert.Equal(0, P.Gold);
			Assert.Equal(0, P.Diamond);

			Session.Do("call MainSceneScript OpenSoloPreparedModule");
			Session.Run(0.2f);
			PreparedItemInfo[] items = Session.Script<PreparedModuleScript>().preparedItemInfoMgr.GetComponentsInChildren<PreparedItemInfo>();
			items[1].Buy();
			ShortOf("金币不足");
			TitleMgr tabs = Session.Script<BuyModuleScript>().titleMgr;
			Assert.True(Chosen(tabs.goldButton));

			Session.Script<BuyModuleScript>().itemInfoMgr.GetComponentsInChildren<ItemInfo>()[0].Buy();
			ShortOf("钻石不足");
			Assert.True(Chosen(tabs.diamondButton));

			Session.Do("call MainSceneScript CloseBuyModule");
			Session.Do("call MainSceneScript OpenSoloPreparedModule");
			Session.Run(0.2f);
			items = Session.Script<PreparedModuleScript>().preparedItemInfoMgr.GetComponentsInChildren<PreparedItemInfo>();
			items[4].Buy();
			ShortOf("钻石不足");
			Assert.True(Chosen(tabs.diamondButton));
			Assert.Equal(1, P.GetPlayerItem(9).Amount);
		}
	}
}
