/*
 * Loads game settings from XML into model objects. LoadXmlFile prefers name.xml under the
 * persistent data path and otherwise reads the TextAsset bundled under Resources/data/, so a file
 * saved there as name.xml takes the place of the built-in copy. Each List loader pairs a fixed
 * file name with a parser that walks the children of the root element and reads their attributes.
 * Stage documents go through ParseStageXmlElement, which builds a Stage with its waves, rewards,
 * stars and victory conditions. A missing root, a missing required attribute or a malformed number
 * throws rather than skipping the entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class XmlUtil
{

    /// <summary>
    /// This is the folder under Resources used as the fallback. Resources.Load takes paths without
    /// an extension, so "data/" plus "cannons" loads Resources/data/cannons.
    /// </summary>
    public static string fileDirectory = "data/";
    private static Dictionary<String, int> dw;

    //xml file
    public static XmlDocument LoadXmlFile(string fileName)
    {
        // The persistent copy wins over the bundled one. Only this path adds ".xml", because
        // Resources.Load names assets without extensions.
        if (File.Exists(Application.persistentDataPath + "/" + fileName+".xml"))
        {
            FileInfo file = new FileInfo(Application.persistentDataPath + "/" + fileName + ".xml");
            StreamReader reader = file.OpenText();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(reader);
            }
            finally
            {
                // The reader is closed even when Load throws on malformed XML.
                reader.Close();
            }
            return doc;
        }
        else
        {
            // If no bundled asset has this name, Resources.Load returns null and ta.bytes throws
            // NullReferenceException.
            TextAsset ta = Resources.Load(fileDirectory + fileName, typeof(TextAsset)) as TextAsset;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            MemoryStream stream = new MemoryStream(ta.bytes);
            doc.Load(stream);
            stream.Close();
            return doc;
        }

    }
    //for persistent path xml(might be update)
    public static XmlDocument LoadPersistentXmlFile(string filename)
    {
        // Unlike LoadXmlFile, the caller passes the full file name with any extension, and a
        // missing file returns null with no Resources fallback.
        string path = Application.persistentDataPath +"/"+filename;
        StreamReader sr = null;
        FileInfo file = new FileInfo(path);
        if (file.Exists)
        {
             sr = file.OpenText();
        }
        else
        {
            return null;
        }
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        try
        {
            doc.Load(sr);
            // Logs the number of top-level nodes, which counts an XML declaration or comments as
            // well as the root element.
            Debug.Log(doc.ChildNodes.Count);
        }
        finally
        {
            sr.Close();
        }
        return doc;

    }

    public static Stage LoadStageFile(string name)
    {
        // Expects a document whose root element is stage. A file rooted at stages must go through
        // LoadStagesXml instead.
        return LoadStageXml(LoadXmlFile(name));
    }



    public static List<Stage> LoadStagesXml(XmlDocument doc)
    {
        List<Stage> stageList = new List<Stage>();
        // A document without a stages root makes root null, and reading ChildNodes then throws.
        XmlNode root = doc.SelectSingleNode("stages");
        XmlNodeList nodelist = root.ChildNodes;
        foreach (XmlNode node in nodelist)
        {
            // Each child node is cast to XmlElement, so a comment or text between stages throws
            // InvalidCastException.
            Stage stage = ParseStageXmlElement((XmlElement)node);
            stageList.Add(stage);
        }
        return stageList;
    }
    public static Stage LoadStageXml(XmlDocument doc)
    {
        // SelectSingleNode on the document matches only when the document element itself is named
        // stage.
        XmlNode root = doc.SelectSingleNode("stage");
        return ParseStageXmlElement((XmlElement)root);

    }
    public static List<Cannon> LoadCannonList()
    {
        // Every List loader here reads a fixed name through LoadXmlFile, so a persistent name.xml
        // overrides the bundled data, then hands the document to its parser.
        return LoadCannonXml(LoadXmlFile("cannons"));
    }
    public static List<Item> LoadItemList()
    {
        return LoadItemXml(LoadXmlFile("items"));
    }
    public static List<Goods> LoadGoodsList()
    {
        return LoadGoodsXml(LoadXmlFile("goods"));
    }
    public static List<SpecialWave> LoadSpecialWaveList()
    {
        return LoadSpecialWaveXml(LoadXmlFile("special-waves"));
    }
    public static List<Task> LoadTaskList()
    {
        return LoadTaskXml(LoadXmlFile("task"));
    }
    public static List<DailyReward> LoadDailyRewardList()
    {
        return LoadDailyRewardXml(LoadXmlFile("dailyreward"));
    }
    public static List<Level> LoadLevelList()
    {
        return LoadLevelXml(LoadXmlFile("level"));
    }
    public static List<SkillInfo> LoadSkillInfoList()
    {
        return LoadSkillInfoXml(LoadXmlFile("skill_info"));
    }
    public static List<Notice> LoadNoticeList()
    {
        return LoadNoticeXml(LoadXmlFile("notice"));
    }
    public static List<Error> LoadErrorList()
    {
        return LoadErrorxml(LoadXmlFile("error"));
    }
    public static List<ItemGift> LoadItemGiftList()
    {
        return LoadItemGiftXml(LoadXmlFile("item-gift"));
    }
    public static List<Chapter> LoadChapterList()
    {
        return LoadChapterXml(LoadXmlFile("chapter"));
    }

    public static List<Cannon> LoadCannonXml(XmlDocument doc)
    {
        List<Cannon> cannonList = new List<Cannon>();
        XmlElement root = doc.SelectSingleNode("cannons") as XmlElement;
        // A foreach typed as XmlElement casts each child node, so a comment directly under cannons
        // throws. The same holds in every loader below that loops over its root this way.
        foreach (XmlElement el in root)
        {
            Cannon cannon = new Cannon();
            // GetAttribute returns an empty string for a missing attribute, so int.Parse throws
            // FormatException whenever a numeric attribute is left out.
            cannon.Id = int.Parse(el.GetAttribute("id"));
            cannon.Name = el.GetAttribute("name");
            cannon.Description = el.GetAttribute("description");
            cannon.Gold = int.Parse(el.GetAttribute("gold"));
            cannon.Diamond = int.Parse(el.GetAttribute("diamond"));
            cannon.MaxLevel = int.Parse(el.GetAttribute("max-level"));
            cannon.Img = el.GetAttribute("img");
            cannon.Order = int.Parse(el.GetAttribute("order"));
            // cannon-levels is optional; a cannon without it gets no level entries added.
            if (el.SelectSingleNode("cannon-levels") != null)
            {
                foreach (XmlElement el2 in el.SelectSingleNode("cannon-levels"))
                {
                    CannonLevel cl = new CannonLevel();
                    cl.CannonId = cannon.Id;
                    cl.Level = int.Parse(el2.GetAttribute("level"));
                    cl.Gold = int.Parse(el2.GetAttribute("gold"));
                    cl.Factor = int.Parse(el2.GetAttribute("factor"));
                    // SelectNodes takes only direct children named skill-power and ignores any
                    // other child of the level element.
                    foreach (XmlElement el3 in el2.SelectNodes("skill-power"))
                    {
                        int id = int.Parse(el3.GetAttribute("id"));
                        // InvariantCulture makes "1.5" parse the same on devices whose culture
                        // uses a comma as the decimal separator.
                        float value = float.Parse(el3.GetAttribute("value"), CultureInfo.InvariantCulture);
                        cl.GetSkillValueDic().Add(id, value);
                    }
                    // Levels are added under their own level number, not in file order.
                    cannon.GetCannonLevels().Add(cl.Level, cl);
                }
            }
            cannonList.Add(cannon);
        }
        return cannonList;

    }

    private static Stage ParseStageXmlElement(XmlElement stageElement)
    {
        Stage stage = new Stage();
        stage.SetId(stageElement.GetAttribute("id"));
        // elements is the one stage section without a null check, so a stage with no elements
        // child throws. The sections guarded below may be left out.
        List<string> elementList = new List<string>();


        //elements
        foreach (XmlElement el in stageElement.SelectSingleNode("elements"))
        {
            elementList.Add(el.GetAttribute("element-id"));
        }

        //free-skills
        if(stageElement.SelectSingleNode("free-skills")!=null)
        {
            foreach (XmlElement el in stageElement.SelectSingleNode("free-skills"))
            {            
                // Stage-level free skills are plain skill ids, unlike the wave-level free-skills
                // entries parsed further down.
                stage.GetFreeSkillList().Add(int.Parse(el.GetAttribute("skill-id")));      
            }
        }
        if (stageElement.SelectSingleNode("consume-skills") != null)
        {
            foreach (XmlElement el in stageElement.SelectSingleNode("consume-skills"))
            {
                stage.GetConsumeSkillList().Add(int.Parse(el.GetAttribute("skill-id")));      
            }
        }
        //description
        if (stageElement.SelectSingleNode("description") != null)
        {
            // SelectNodes visits every description child, so with several of them the value of the
            // last one wins.
            foreach (XmlElement el in stageElement.SelectNodes("description"))
            {
                stage.Description = el.GetAttribute("value");
            }
        }

        //goods
        if (stageElement.SelectSingleNode("goods_list") != null)
        {
            foreach (XmlElement el in stageElement.SelectSingleNode("goods_list"))
            {
                StageGoods sg = new StageGoods();
                // Goods entries use goods-id and goods-amount, and reward entries below use
                // rewarditem-id and rewarditem-amount; both are required integers.
                sg.Id = int.Parse(el.GetAttribute("goods-id"));
                sg.Amount = int.Parse(el.GetAttribute("goods-amount"));
                stage.GetGoodsList().Add(sg);
            }
        }
        //reward_item
        if (stageElement.SelectSingleNode("rewarditems") != null)
        {
            foreach (XmlElement el in stageElement.SelectSingleNode("rewarditems"))
            {
                StageItem sr = new StageItem();
                sr.Id = int.Parse(el.GetAttribute("rewarditem-id"));
                sr.Amount = int.Parse(el.GetAttribute("rewarditem-amount"));
                stage.GetRewardList().Add(sr);
            }
        }
        List<Wave> waveList = new List<Wave>();
        if (stageElement.SelectSingleNode("waves") != null)
        {
            foreach (XmlElement el in stageElement.SelectSingleNode("waves"))
            {
                Wave wave = new Wave();
                wave.Id = int.Parse(el.GetAttribute("id"));
                // speed and element-num have no fallback, so a missing or malformed value throws
                // and stops the whole stage.
                wave.Speed = Single.Parse(el.GetAttribute("speed"), CultureInfo.InvariantCulture);

                wave.ElementNum = int.Parse(el.GetAttribute("element-num"));
                // A missing or malformed add-time falls back to 20 instead of failing. The bare
                // catch also takes any other exception from the parse.
                try
                {
                    wave.AddTime = Single.Parse(el.GetAttribute("add-time"), CultureInfo.InvariantCulture);
                }
                catch 
                {
                    wave.AddTime = 20f;
                }
                string eleList = el.GetAttribute("element-list");
                // A missing attribute comes back as an empty string and is skipped. "a|b|c" adds
                // three entries, and "a||b" adds an empty entry between a and b.
                if (eleList != null && !string.Empty.Equals(eleList))
                {
                    string[] arr = eleList.Split('|');
                    foreach (string s in arr)
                    {
                        wave.ElementList.Add(s);
                    }
                }
                // appear-times and same-probs have no null check, so a wave lacking either throws
                // NullReferenceException when the foreach starts.
                foreach (XmlElement child in el.SelectSingleNode("appear-times"))
                {
                    AppearTime appTime = new AppearTime();
                    appTime.AppearProb = int.Parse(child.GetAttribute("appear-prob"));
                    appTime.Time = int.Parse(child.GetAttribute("time"));
                    wave.AddAppearTime(appTime);
                }
                foreach (XmlElement child in el.SelectSingleNode("same-probs"))
                {
                    SameProb sp = new SameProb();
                    sp.AppearProb = int.Parse(child.GetAttribute("appear-prob"));
                    sp.Prob = int.Parse(child.GetAttribute("prob"));
                    sp.ProbReduce = int.Parse(child.GetAttribute("prob-reduce"));
                    wave.AddSameProb(sp);
                }
                if (el.SelectSingleNode("buff-appear-probs") != null)
                {
                    foreach (XmlElement child in el.SelectSingleNode("buff-appear-probs"))
                    {
                        BuffAppearProb bapp = new BuffAppearProb();
                        // Buff and free-skill entries use camelCase attributes (appearProb,
                        // startScope, endScope), unlike the hyphenated appear-prob of appear-times
                        // and same-probs.
                        bapp.AppearProb = int.Parse(child.GetAttribute("appearProb"));
                        bapp.StartScope = int.Parse(child.GetAttribute("startScope"));
                        bapp.EndScope = int.Parse(child.GetAttribute("endScope"));
                        wave.AddBuffAppearProb(bapp);
                    }
                }
                if (el.SelectSingleNode("buffs") != null)
                {
                    foreach (XmlElement child in el.SelectSingleNode("buffs"))
                    {
                        BuffProb buffProb = new BuffProb();
                        buffProb.BuffId = int.Parse(child.GetAttribute("id"));
                        buffProb.Prob = int.Parse(child.GetAttribute("prob"));
                        wave.AddBuffProb(buffProb);
                    }
                }
                // These wave-level free-skills carry a probability and a scope per entry, not a
                // skill id as the stage-level free-skills list does.
                if (el.SelectSingleNode("free-skills") != null)
                {
                    foreach (XmlElement child in el.SelectSingleNode("free-skills"))
                    {
                        SkillProb skillProb = new SkillProb();
                        skillProb.AppearProb = int.Parse(child.GetAttribute("appearProb"));
                        skillProb.StartScope = int.Parse(child.GetAttribute("startScope"));
                        skillProb.EndScope = int.Parse(child.GetAttribute("endScope"));
                        wave.AddSkillProb(skillProb);
                    }
                }
                waveList.Add(wave);
            }
        }
        List<VictoryCondition> vcList = new List<VictoryCondition>();
        //victory_conditions
        if (stageElement.SelectSingleNode("victory_conditions") != null)
        {
            foreach (XmlElement vc in stageElement.SelectSingleNode("victory_conditions"))
            {
                VictoryCondition condition = new VictoryCondition();
                // All four numeric attributes of a victory condition are required; description may
                // be empty.
                condition.Id = Int32.Parse(vc.GetAttribute("id"));
                condition.VictoryConditionId = Int32.Parse(vc.GetAttribute("victory-condition-id"));
			    condition.Value1=Int32.Parse(vc.GetAttribute("value1"));
			    condition.Value2=Int32.Parse(vc.GetAttribute("value2"));
			    condition.Description=vc.GetAttribute("description");
		        vcList.Add(condition);
            }
        }

        //stars
        if (stageElement.SelectSingleNode("stars") != null)
        {
            foreach (XmlElement star in stageElement.SelectSingleNode("stars"))
            {
                String value = star.GetAttribute("value");
                // Stars are matched by their id as a string. Ids other than "1", "2" and "3" are
                // ignored, and a repeated id calls the same setter again with the later value.
                switch (star.GetAttribute("id"))
                {
                    case ("1"): stage.SetStar1Value(value); break;
                    case ("2"): stage.SetStar2Value(value); break;
                    case ("3"): stage.SetStar3Value(value); break;
                }
            }
        }

        // The element, wave and victory-condition lists are handed over only after all parsing. A
        // throw partway through therefore returns no Stage at all.
        stage.SetElementList(elementList);

        stage.SetWaveList(waveList);

        stage.SetVictoryConditionList(vcList);

        return stage;
    }

    public static List<SpecialWave> LoadSpecialWaveXml(XmlDocument doc)
    {

        List<SpecialWave> swList = new List<SpecialWave>();
        // As in the other loaders, a document without this root leaves root null, and the foreach
        // throws.
        XmlElement root = doc.SelectSingleNode("special-waves") as XmlElement;
        foreach (XmlElement el in root)
        {
            SpecialWave sp = new SpecialWave();
            List<string> sl = new List<string>();
            // This is split with no empty check, unlike a wave's element-list. A missing attribute
            // therefore gives a one-item list holding an empty string, since "".Split('|') returns
            // [""].
            string[] arr = el.GetAttribute("element-list").Split('|');
            foreach (string s in arr)
            {
                sl.Add(s);
            }
            sp.ElementList = sl;
            sp.Id = int.Parse(el.GetAttribute("id"));
            // element-seq, buff-list and fire-element-list are kept as raw strings and are not
            // split here.
            sp.ElementSeq = el.GetAttribute("element-seq");
            sp.BuffList = el.GetAttribute("buff-list");
            sp.FireElementList = el.GetAttribute("fire-element-list");
            swList.Add(sp);
        }
        return swList;
    }
    public static List<Item> LoadItemXml(XmlDocument doc)
    {

        List<Item> itemList = new List<Item>();
        XmlElement root = doc.SelectSingleNode("item-list") as XmlElement;
        foreach (XmlElement el in root)
        {
            Item item = new Item();
            item.Id = int.Parse(el.GetAttribute("id"));
            item.Name = el.GetAttribute("name");
            item.Description = el.GetAttribute("description");
            item.ItemType = int.Parse(el.GetAttribute("item-type"));
            item.SkillId = int.Parse(el.GetAttribute("skill-id"));
            // power-value is parsed with InvariantCulture like the other decimals. Every numeric
            // attribute of an item is required.
            item.PowerValue = float.Parse(el.GetAttribute("power-value"), CultureInfo.InvariantCulture);
            item.GoodsId = int.Parse(el.GetAttribute("goods-id"));
            item.CannonId = int.Parse(el.GetAttribute("cannon-id"));
            item.Img = el.GetAttribute("img");
            itemList.Add(item);
        }
        return itemList;
    }
    public static List<Goods> LoadGoodsXml(XmlDocument doc)
    {

        List<Goods> goodsList = new List<Goods>();
        XmlElement root = doc.SelectSingleNode("goods-list") as XmlElement;

        foreach (XmlElement el in root)
        {
            Goods goods = new Goods();
            goods.Id = int.Parse(el.GetAttribute("id"));
            goods.Name = el.GetAttribute("name");
            goods.Description = el.GetAttribute("description");
            goods.Price = float.Parse(el.GetAttribute("price"), CultureInfo.InvariantCulture);
            goods.Amount = int.Parse(el.GetAttribute("amount"));
            goods.ItemId = int.Parse(el.GetAttribute("item-id"));
            // Casting an int to an enum does no range check, so an unknown code gives an undefined
            // ItemType or PaymentType value rather than an error.
            goods.ItemType = (ItemType)(int.Parse(el.GetAttribute("item-type")));
            goods.PaymentType = (PaymentType)(int.Parse(el.GetAttribute("payment-type")));
            goods.FreeGive = int.Parse(el.GetAttribute("free-give"));
            // bool.Parse accepts only "true" or "false" in any letter case. "1", "0" or a missing
            // attribute throws FormatException.
            goods.ShowInShop = bool.Parse(el.GetAttribute("show-in-shop"));
            goods.OrderId = int.Parse(el.GetAttribute("order-id"));
            goods.Img = el.GetAttribute("img");
            goods.PayCode = el.GetAttribute("pay-code");
            goods.SystemPlatform = int.Parse(el.GetAttribute("system-platform"));
            goods.PublishPlatform = int.Parse(el.GetAttribute("publish-platform"));
            goodsList.Add(goods);
        }
        // This exchange sort orders goods by ascending OrderId. Each position i is swapped with
        // any later entry of smaller OrderId, so orders 3,1,2 become 1,3,2 after i=0 and 1,2,3
        // after i=1. It is not stable: 2a,2b,1 ends as 1,2b,2a. An empty or one-item list skips
        // the loop.
        for (int i = 0, lenght = goodsList.Count; i < lenght - 1; i++)
        {
            for (int j = i + 1; j < lenght; j++)
            {
                if (goodsList[i].OrderId > goodsList[j].OrderId)
                {
                    Goods tmp = goodsList[i];
                    goodsList[i] = goodsList[j];
                    goodsList[j] = tmp;
                }
            }
        }
        return goodsList;
    }

    public static void Save(string filename, XmlDocument doc)
    {
        // The file name is used as given, with no ".xml" added, so a save meant to replace bundled
        // data read by LoadXmlFile must name the file with the ".xml" ending.
        string path = Application.persistentDataPath + "/" + filename;
        FileInfo file = new FileInfo(path);
        if (file.Exists)
        {
            file.Delete();
        }
        StreamWriter sw = file.CreateText();
        try
        {
            doc.Save(sw);
        }
        finally
        {
            // The writer is closed even if doc.Save throws, which can leave a partly written file
            // since the old one was already deleted.
            sw.Close();
        }


    }
       public static List<Task> LoadTaskXml(XmlDocument doc)
    {

        List<Task> taskList = new List<Task>();
        XmlElement root = doc.SelectSingleNode("tasks") as XmlElement;
        foreach (XmlElement el in root)
        {
            Task task = new Task();
            task.Id = Int32.Parse(el.GetAttribute("id"));
            task.Name = el.GetAttribute("name");
            task.Description = el.GetAttribute("description");
            task.RewardDescription = el.GetAttribute("reward-description");
            task.Type = Int32.Parse(el.GetAttribute("type"));
            task.DetailType = Int32.Parse(el.GetAttribute("detail-type"));
            task.PreLevel = Int32.Parse(el.GetAttribute("pre-level"));
            task.PreTask = Int32.Parse(el.GetAttribute("pre-task"));
            task.Completion = Int32.Parse(el.GetAttribute("completion"));
            // is-repeat and is-add are read in reverse: "0" becomes true, and anything else,
            // including "1" or a missing attribute, becomes false. Boolean.Parse gets only literal
            // strings here and never throws.
            task.IsRepeat = Boolean.Parse(el.GetAttribute("is-repeat")=="0" ? "true" : "false");
            task.IsAdd = Boolean.Parse(el.GetAttribute("is-add") =="0" ? "true" : "false");
            task.Reward = el.GetAttribute("reward");
            task.Activeness = Int32.Parse(el.GetAttribute("activeness"));
            string startTime = el.GetAttribute("start-time");
            // start-time and end-time are optional for tasks. An empty value leaves the property
            // unset, and a present value is parsed with InvariantCulture.
            if (startTime != null && !startTime.Equals	(string.Empty))
            {
                task.StartTime =DateTime.Parse(startTime, CultureInfo.InvariantCulture) ;
            }
            string endTime = el.GetAttribute("end-time");
            if (endTime != null && !endTime.Equals(string.Empty))
            {
                task.EndTime = DateTime.Parse(endTime, CultureInfo.InvariantCulture);
            }
            taskList.Add(task);
        }
        return taskList;
    }

       public static List<DailyReward> LoadDailyRewardXml(XmlDocument doc)
       {
           List<DailyReward> rewardList = new List<DailyReward>();
           XmlElement root = doc.SelectSingleNode("daily-rewards") as XmlElement;
           foreach (XmlElement el in root)
           {
               DailyReward reward = new DailyReward();
               reward.Id = Int32.Parse(el.GetAttribute("id"));
               reward.ItemId = Int32.Parse(el.GetAttribute("item-id"));
               reward.Amount = Int32.Parse(el.GetAttribute("amount"));
               reward.Img = el.GetAttribute("img");
               // cannon-id is a required integer even for rewards that give no cannon.
               reward.CannonId = Int32.Parse(el.GetAttribute("cannon-id"));
               reward.CannonImg = el.GetAttribute("cannon-img");
               rewardList.Add(reward);
           }
           return rewardList;
       }

       public static List<Level> LoadLevelXml(XmlDocument doc)
       {
           List<Level> levelList = new List<Level>();
           XmlElement root = doc.SelectSingleNode("levels") as XmlElement;
           foreach (XmlElement el in root)
           {
               Level level = new Level();
               level.Id = Int32.Parse(el.GetAttribute("id"));
               level.Exp = Int32.Parse(el.GetAttribute("exp")); ;
               level.Reward = new Dictionary<int, int>();
               // reward holds id_amount pairs split by '|': "1_100|2_5" gives {1:100, 2:5}. A
               // repeated id makes Dictionary.Add throw ArgumentException, and an entry with no
               // underscore throws IndexOutOfRangeException at idAmount[1]. An empty attribute
               // becomes [""], so int.Parse throws first.
               string[] rewards = el.GetAttribute("reward").ToString().Split('|');
               for (int i = 0; i < rewards.Length; i++)
               {
                   string[] idAmount = rewards[i].ToString().Split('_');
                   level.Reward.Add(Int32.Parse(idAmount[0]), Int32.Parse(idAmount[1]));

               }
               // score-addition is a decimal read with InvariantCulture.
               level.ScoreAddition = float.Parse(el.GetAttribute("score-addition"), CultureInfo.InvariantCulture);
               levelList.Add(level);
           }
           return levelList;
       }
       public static List<SkillInfo> LoadSkillInfoXml(XmlDocument doc)
       {
           List<SkillInfo> skills = new List<SkillInfo>();
           XmlElement root = doc.SelectSingleNode("skill-infos") as XmlElement;
           foreach (XmlElement el in root)
           {
               SkillInfo info = new SkillInfo();
               info.Id = int.Parse(el.GetAttribute("id"));
               info.Name = el.GetAttribute("name");
               info.Description = el.GetAttribute("description");
               // skill-type is a required integer; name and description may be empty.
               info.SkillType = int.Parse(el.GetAttribute("skill-type"));
               skills.Add(info);
           }
           return skills;
       }
       //notice
       public static List<Notice> LoadNoticeXml(XmlDocument doc)
       {

           List<Notice> noteList = new List<Notice>();
           XmlElement root = doc.SelectSingleNode("notices") as XmlElement;
           foreach (XmlElement el in root)
           {
               Notice note = new Notice();
               note.Id = Int32.Parse(el.GetAttribute("id"));
               note.Title = el.GetAttribute("title");
               note.Content = el.GetAttribute("content");
               note.Type = Int32.Parse(el.GetAttribute("type"));
               // Unlike tasks, notices need both times, and an empty start-time or end-time throws
               // FormatException.
               note.StartTime = DateTime.Parse(el.GetAttribute("start-time"), CultureInfo.InvariantCulture);
               note.EndTime = DateTime.Parse(el.GetAttribute("end-time"), CultureInfo.InvariantCulture);
               // start-line and end-line are required integers.
               note.StartLine = Int32.Parse(el.GetAttribute("start-line"));
               note.EndLine = Int32.Parse(el.GetAttribute("end-line"));
               noteList.Add(note);
           }
           return noteList;
       }
       //errors

       public static List<Error> LoadErrorxml(XmlDocument doc)
       {
           List<Error> errorList = new List<Error>();
           XmlElement root = doc.SelectSingleNode("errors") as XmlElement;
           foreach (XmlElement el in root)
           {
               Error error = new Error();
               // Each error maps a required integer id to its description text.
               error.Id = Int32.Parse(el.GetAttribute("id"));
               error.Description = el.GetAttribute("description");
               errorList.Add(error);
           }
           return errorList;

       }

       public static List<ItemGift> LoadItemGiftXml(XmlDocument doc)
       {
           List<ItemGift> itemGiftList = new List<ItemGift>();
           XmlElement root = doc.SelectSingleNode("item-gifts") as XmlElement;
           foreach (XmlElement el in root)
           {
               ItemGift item = new ItemGift();
               item.Id = int.Parse(el.GetAttribute("id"));
               item.ItemId = int.Parse(el.GetAttribute("item-id"));
               // item-list uses the same id_amount|id_amount form as a level reward. A missing
               // attribute gives one empty entry, and int.Parse("") then throws FormatException.
               string itemList = el.GetAttribute("item-list");
               String[] itemEntries = itemList.Split('|');
               foreach (String s in itemEntries)
               {
                   String[] attr = s.Split('_');
                   item.ItemIdDic.Add(int.Parse(attr[0]), int.Parse(attr[1]));
               }
               itemGiftList.Add(item);
           }
           return itemGiftList;
       }

       public static List<Chapter> LoadChapterXml(XmlDocument doc)
       {
           List<Chapter> chapterList = new List<Chapter>();
           XmlElement root = doc.SelectSingleNode("chapters") as XmlElement;
           foreach (XmlElement el in root)
           {
               Chapter chapter = new Chapter();
               chapter.Id = int.Parse(el.GetAttribute("id"));
               chapter.Name = el.GetAttribute("name");
               // star is a required integer for each chapter.
               chapter.Star = int.Parse(el.GetAttribute("star"));

               chapterList.Add(chapter);
           }
           return chapterList;
       }
}
