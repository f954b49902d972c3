/*
 * Loads the item table from the itemsToOptions resource in Awake into itemToOptListAll. Each raw
 * string row becomes an ItemToOpt giving the item's id, room id, instantiate name, display name,
 * level, spirit demand and up to six option ids. Option ids 1 and 2 are required, and 3 to 6 are
 * optional.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemToOptRaw
{
    public string itemId;
    public string areaId;
    public string itemName; // used for instantiate
    public string itemDisName;
    public string itemLv; // set lv of each item return getting bonus
    public string spiritDem; // item difficulty during exploring
    public string optionId1;
    public string optionId2;
    public string optionId3;
    public string optionId4;
    public string optionId5;
    public string optionId6;
}

[System.Serializable]
public class ItemToOpt
{
    public int itemId;
    public int areaId;
    public string itemName; // used for instantiate
    public string itemDisName;
    public int itemLv; // set lv of each item return getting bonus
    public int spiritDem; // item difficulty during exploring
    public int optionId1;
    public int optionId2;
    public int optionId3;
    public int optionId4;
    public int optionId5;
    public int optionId6;
}
/// <summary>
/// Each row must have numeric item id, area id, level, spirit demand and first two options, or
/// parsing throws and the rest of the table is skipped.
/// </summary>
public class ItemJsonToList : MonoBehaviour {
    private List<ItemToOptRaw> m_itemToOptList;

    public List<ItemToOpt> itemToOptListAll;

    void Awake()
    {
        LoadItemToOptList();
    }

    private void LoadItemToOptList()
    {
        TextAsset itemsJson = Resources.Load("JsonData/itemsToOptions") as TextAsset;
        string jsonText = itemsJson.text;
        m_itemToOptList = JsonMapper.ToObject<List<ItemToOptRaw>>(jsonText);
        foreach (var t in m_itemToOptList)
        {
            ItemToOpt self = new ItemToOpt();
            self.itemId = int.Parse(t.itemId);
            self.areaId = int.Parse(t.areaId);
            self.itemName = t.itemName;
            self.itemDisName = t.itemDisName;
            self.itemLv = int.Parse(t.itemLv);
            self.spiritDem = int.Parse(t.spiritDem);
            self.optionId1 = int.Parse(t.optionId1);
            self.optionId2 = int.Parse(t.optionId2);
            // Each later option is read only when every earlier one is present. For example,
            // options 3 and 5 with 4 missing leave optionId5 at 0. Options not read keep the int
            // default 0.
            if (t.optionId3 != null)
            {
                self.optionId3 = int.Parse(t.optionId3);
                if (t.optionId4 != null) { 
                    self.optionId4 = int.Parse(t.optionId4);
                    if (t.optionId5 != null)
                    {
                        self.optionId5 = int.Parse(t.optionId5);
                        if (t.optionId6 != null)
                        {
                            self.optionId6 = int.Parse(t.optionId6);
                        }
                    }
                }
            }
            itemToOptListAll.Add(self);
        }
        // The raw rows are dropped once converted.
        m_itemToOptList.Clear();

    }
}
