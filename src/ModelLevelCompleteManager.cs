/*
 * Tracks progress for every level (stars, best score, whether it can be challenged) in a list
 * where index i holds level i+1, stored as one '#'-joined player-preference string. Init must run
 * before any other call: Read fills the list, a listener is added for item-count changes, and
 * openLevel unlocks as many leading levels as the LevelOpen item count. UpdateMessage and
 * UpdateMessageStar change the entry for ModelLevelManager.instance.CurLevelID and then rewrite
 * the whole string. The single instance is created lazily on first access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ModelLevelCompleteManager
{
    /// <summary>
    /// Preference key for the whole serialized list; each record comes from
    /// ModelLevelCompleteMessage.ToString and records are separated by '#'.
    /// </summary>
    private const string COMPLETE_MESSAGE = "complete_message";

    /// <summary>
    /// 各个关卡的完成情况
    /// </summary>
    private List<ModelLevelCompleteMessage> completeMessages;

    #region
    private static ModelLevelCompleteManager _instance;

    /// <summary>
    /// The private constructor does nothing, so completeMessages stays null until Init calls Read.
    /// </summary>
    public static ModelLevelCompleteManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelLevelCompleteManager();
                
            }
            return _instance;
        }
    }

    private ModelLevelCompleteManager()
    { 
        
        
    }
    #endregion

    /// <summary>
    /// 更新完成的关卡信息
    /// </summary>
    public void UpdateMessage(int score,int starNum,bool isTimeLimit,bool isOpenNext)
    {
        // CurLevelID is 1-based, so level 1 reads index 0.
        ModelLevelCompleteMessage cm = completeMessages[ModelLevelManager.instance.CurLevelID - 1];
        

        //更新星星
        if (cm.StarNum < starNum)
        {
            cm.StarNum = starNum;

        }

        //更新最高分
        if ((isTimeLimit && (score < cm.BestScore || cm.BestScore == 0))
            || (!isTimeLimit && score > cm.BestScore))
        {
            // Reached for time-limited levels when the score is lower or no record exists yet (0),
            // otherwise when the score is higher; e.g. timed best 0, then 40 is stored, 35
            // replaces it and 50 does not.
            cm.BestScore = score;
        }


        //移动到下一关
        if (isOpenNext && ModelLevelManager.instance.CurLevelID < completeMessages.Count && completeMessages[ModelLevelManager.instance.CurLevelID].CanChallenge == false)
        {
            // Used as an index, CurLevelID points at the next level, and the Count check stops
            // this on the last level; the next level unlocks only once, and the LevelOpen item
            // count is raised with it so openLevel's count stays in step.
            ItemManager.instance.AddItem(ItemID.LevelOpen, 1);
            completeMessages[ModelLevelManager.instance.CurLevelID].CanChallenge = true;    
        }
        // Saves after every call, even when nothing changed.
        Save();
    }

    /// <summary>
    /// 更新星星数量
    /// </summary>
    /// <param name="starNum"></param>
    public void UpdateMessageStar(int starNum)
    {
        ModelLevelCompleteMessage cm = completeMessages[ModelLevelManager.instance.CurLevelID - 1];

        //更新星星
        if (cm.StarNum < starNum)
        {
            cm.StarNum = starNum;

        }

        Save();
    }

    public int GetStarNum(int level)
    {
        // level is 1-based, like CurLevelID.
        return completeMessages[level-1].StarNum;
    }

    /// <summary>
    /// 是否可以挑战下一关
    /// </summary>
    /// <returns></returns>
    public int NextChallengeLevel()
    {
        // Returns the 0-based index of the first locked entry; e.g. levels 1–3 open and 4 locked
        // gives 3, and all open gives Count.
        for (int i = 0; i < completeMessages.Count; i++)
        {
            if (completeMessages[i].CanChallenge == false)
            {
                return i;
            }
            
        }
        return completeMessages.Count;
    }


    /// <summary>
    /// 获取总共获得的星星数量
    /// </summary>
    /// <returns></returns>
    public int GetAllStarNumber()
    {
        int sum = 0;
        for (int i = 0; i < completeMessages.Count; i++)
        {
            sum += completeMessages[i].StarNum;
        }

        return sum;
    }
    
    /// <summary>
    /// 初始化关卡信息
    /// </summary>
    public void Init()
    {
        // Read must come before openLevel, which walks the list Read builds.
        Read();
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        openLevel();
    }

    /// <summary>
    /// 开放关数发生变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="evet"></param>
    public void OnItemCountChangeEvent(object sender, GameEvent evet)
    {
        ItemCountChangeEvent countEvent = (ItemCountChangeEvent)evet;
        if(countEvent.itemId == ItemID.LevelOpen) openLevel();
    }

    /// <summary>
    /// 关数发生变化
    /// </summary>
    private void openLevel()
    {
        Item item = ItemManager.instance.GetItem(ItemID.LevelOpen);
        // Only ever sets CanChallenge to true; with a LevelOpen count of 3, indices 0–2 open and
        // the rest keep their stored value.
        for (int i = 0; i < completeMessages.Count && i<item.Count; i++)
        {
            completeMessages[i].CanChallenge = true;
        }
    }

    private void Read()
    {
        completeMessages = new List<ModelLevelCompleteMessage>();
        // Saved data: each '#'-separated piece becomes one record.
        if (PlayerUtils.HasKey(COMPLETE_MESSAGE))
        {
            string str = PlayerUtils.GetString(COMPLETE_MESSAGE, "");
            string[] strL = str.Split('#');
            foreach (string s in strL)
            {
                completeMessages.Add(new ModelLevelCompleteMessage(s));
            }

            // Pads with locked records when the level count now exceeds what was saved, numbering
            // them from Count + 1.
            for (int i = completeMessages.Count; i < ModelLevelManager.instance.getLevelNumber(); i++)
            {
                completeMessages.Add(new ModelLevelCompleteMessage(i + 1, false));
            }
        }
        else
        {
            // First run: only level 1 starts open.
            for (int i = 1; i <= ModelLevelManager.instance.getLevelNumber(); i++)
            {
                ModelLevelCompleteMessage cm;
                if (i == 1)
                {
                    cm = new ModelLevelCompleteMessage(i, true);
                }
                else
                {
                    cm = new ModelLevelCompleteMessage(i, false);
                }

                completeMessages.Add(cm);
            }
        }
        // Sorted with the default comparer of ModelLevelCompleteMessage; the rest of the class
        // treats index i as level i+1.
        completeMessages.Sort();
    }

    private void Save()
    {
        string s = string.Empty;

        for (int i = 0; i < completeMessages.Count; i++)
        {
            s += completeMessages[i].ToString() + "#";
        }
        // Drops the trailing '#', so the list must hold at least one record here.
        s = s.Substring(0, s.Length - 1);

        PlayerUtils.Save(COMPLETE_MESSAGE, s);
    }
    
}
