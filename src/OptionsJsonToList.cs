/*
 * Loads the player option table from the options resource in Awake into optionListAll. Each raw
 * string row becomes an OptionAttri: time cost, pressure score and attribute changes become
 * floats, and status change and animation trigger become ints. The comma-separated unlock fields
 * become two parallel int arrays. Any non-numeric numeric field throws and stops the remaining
 * rows.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class OptionAttriRaw
{
    public string optionId;
    public string optionName;
    public string timeCost;
    public string pressureScore;
    public string spiritChg;
    public string tiredChg;
    public string joyChg;
    public string comfortChg;
    public string healthChg;
    public string statChg;
    public string animPosX;
    public string animPosY;
    public string animId;
    public string optionContent; // 操作描述文字
    public string optionIcon;  // 操作图表
    public string unlockAchieve; // 解锁对应成就id
    public string unlockCount; // 解锁group数
}

[System.Serializable]
public class OptionAttri
{
    public int optionId;
    public string optionName;
    public float timeCost;
    public float pressureScore;
    public float spiritChg;
    public float tiredChg;
    public float joyChg;
    public float comfortChg;
    public float healthChg;
    public int statChg;
    public float animPosX;
    public float animPosY;
    public int animTrigId;
    public string optionContent; // 操作描述文字
    public int[] unlockAchieve; // 解锁对应成就id
    public int[] unlockCount; // 解锁group数
}

public class OptionsJsonToLists : MonoBehaviour {

    private List<OptionAttriRaw> m_optionList;

    public List<OptionAttri> optionListAll;

    void Awake()
    {
        LoadOptionDataFromJson();
    }

    private void LoadOptionDataFromJson()
    {
        TextAsset optionsList = Resources.Load("JsonData/options") as TextAsset;
        string jsonText = optionsList.text;
        m_optionList = JsonMapper.ToObject<List<OptionAttriRaw>>(jsonText);
        foreach (var t in m_optionList)
        {
            OptionAttri self = new OptionAttri();
            self.optionId = int.Parse(t.optionId);
            self.optionName = t.optionName;
            self.timeCost = float.Parse(t.timeCost);
            self.pressureScore = float.Parse(t.pressureScore);
            self.spiritChg = float.Parse(t.spiritChg);
            self.tiredChg = float.Parse(t.tiredChg);
            self.joyChg = float.Parse(t.joyChg);
            self.comfortChg = float.Parse(t.comfortChg);
            self.healthChg = float.Parse(t.healthChg);
            self.statChg = int.Parse(t.statChg);
            self.animPosX = float.Parse(t.animPosX);
            self.animPosY = float.Parse(t.animPosY);
            // The raw key is animId, stored here as animTrigId.
            self.animTrigId = int.Parse(t.animId);
            self.optionContent = t.optionContent;
            string[] achieveArr= t.unlockAchieve.Split(',');//string分別選項所對應的解鎖成就,string要切開再int.parse，否則會開放多個內容
            // unlockCount sets the length of both arrays. An unlockAchieve list with fewer entries
            // throws, and extra achieve entries are ignored.
            string[] countArr = t.unlockCount.Split(',');
            self.unlockCount = new int[countArr.Length];
            self.unlockAchieve = new int[countArr.Length];
            // Entries are paired by position: unlockAchieve "3,7" with unlockCount "2,4" gives
            // [3,7] and [2,4]. An empty field splits into one empty string, which int.Parse
            // rejects.
            for (int i = 0; i < countArr.Length; i++)
            {
                self.unlockCount[i] = int.Parse(countArr[i]);
                self.unlockAchieve[i] = int.Parse(achieveArr[i]);
            }
            optionListAll.Add(self);
        }
        // Only the raw rows are cleared; optionListAll keeps the parsed options.
        m_optionList.Clear();
    }

}
