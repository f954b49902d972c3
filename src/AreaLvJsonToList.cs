/*
 * Loads room level data from the itemLv resource in Awake. Each raw row of JSON numbers becomes an
 * AreaLv with an int id and level, the float experience needed to level up, and the prefab name.
 * Rows are appended to areaLvList and the raw list is cleared afterwards. CurAreaLvs holds one
 * room's current level, experience and experience demand.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AreaLvRaw
{
    public double areaId;       // 当前房间id
    public double lv;		    // 当前lv
    public double exp;          // 房间经验
    public string prefabName;   // 调用的prefab名
}

[System.Serializable]
public class AreaLv
{
    public int areaId;       // 当前房间id
    public int areaLv;		// 当前lv
    public float areaLvUpExp;  // 该等级的lvup数值
    public string roomPreName;  //房间prefab名
}

[System.Serializable]
public class CurAreaLvs
{
    public int curAreaId;       // 当前房间id
    public int curAreaLv;		// 当前lv
    public float curAreaExp;    // 当前房间经验值
    public float curAreaLvUpExpDmd;  // 当前房间经验需求
}

public class AreaLvJsonToList : MonoBehaviour
{

    private List<AreaLvRaw> m_areaLvList;

    /// <summary>
    /// A public serialized list, so Unity provides the instance that Awake appends to.
    /// </summary>
    public List<AreaLv> areaLvList;

    void Awake()
    {
        LoadAreaList();
    }

    private void LoadAreaList()
    {
        TextAsset itemLvJson = Resources.Load("JsonData/itemLv") as TextAsset;
        string jsonText = itemLvJson.text;
        m_areaLvList = JsonMapper.ToObject<List<AreaLvRaw>>(jsonText);
        foreach (var t in m_areaLvList)
        {
            AreaLv self = new AreaLv();
            // LitJson reads the numbers as double, and they pass through ToString before parsing.
            // 2.0 prints as "2" and parses, but a fractional id would throw.
            self.areaId = int.Parse(t.areaId.ToString());
            self.areaLv = int.Parse(t.lv.ToString());
            self.areaLvUpExp = float.Parse(t.exp.ToString());
            self.roomPreName = t.prefabName;
            areaLvList.Add(self);
        }
        // Only the raw rows are discarded; the converted list keeps them.
        m_areaLvList.Clear();
    }
}
