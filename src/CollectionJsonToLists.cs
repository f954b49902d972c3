/*
 * Loads collectible entries from the collection resource in Awake into CollectionListAll. Each
 * all-string raw row becomes a typed CollectionAttri: id, required count and open room are parsed
 * as ints, and the areaLv text is split into five room levels. Any non-numeric field throws and
 * stops loading the remaining rows.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CollectionAttriRaw
{
    public string id;
    public string name;
    public string collContent; // 图鉴内容
    public string countDmd;  // 收集数值
    public string areaLv; // 当前各个房间等级
    public string disArea; // 开放房间
    public string collHint; // 图鉴小提示
}

[System.Serializable]
public class CollectionAttri
{
    public int collId; // 成就id
    public string collName; // 物体名字
    public string collContent; // 图鉴内容
    public int needCount;  // 收集数值
    public int[] areaLv; // 当前各个房间等级
    public int disArea; // 开放房间
    public string collHint;
}

public class CollectionJsonToLists : MonoBehaviour
{

    private List<CollectionAttriRaw> m_CollectionList;

    public List<CollectionAttri> CollectionListAll;

    void Awake()
    {
        LoadCollDataFromJson();
    }

    private void LoadCollDataFromJson()
    {
        TextAsset collList = Resources.Load("JsonData/collection") as TextAsset;
        string jsonText = collList.text;
        m_CollectionList = JsonMapper.ToObject<List<CollectionAttriRaw>>(jsonText);
        foreach (var t in m_CollectionList)
        {
            CollectionAttri self = new CollectionAttri();
            self.collId = int.Parse(t.id);
            self.collName = t.name;
            self.collContent = t.collContent;
            self.needCount = int.Parse(t.countDmd);
            self.disArea = int.Parse(t.disArea);
            // Always holds five levels, one per room.
            self.areaLv = new int[5];
            self.collHint = t.collHint;
            // Each character is one room's level, so the text needs at least five characters and
            // each level is a single digit. For example "10230" becomes [1,0,2,3,0].
            string[] areaLvArr = { t.areaLv.Substring(0, 1), t.areaLv.Substring(1, 1), t.areaLv.Substring(2, 1), t.areaLv.Substring(3, 1), t.areaLv.Substring(4, 1) };
            for (int i = 0; i < 5; i++)
            {
                self.areaLv[i] = int.Parse(areaLvArr[i]);
            }
            CollectionListAll.Add(self);
        }
        // Only the raw rows are dropped; CollectionListAll keeps the converted entries.
        m_CollectionList.Clear();
    }

}
