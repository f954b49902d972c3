/*
 * Loads ending definitions from the ending resource in Awake into EndlistListAll. Id, type and the
 * last two conditions are parsed as ints, while name, content, image name and the first condition
 * stay strings.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EndlistAttriRaw
{
    public string endId;
    public string endType;
    public string endName;
    public string endContent; // 结局内容
    public string endImg; // 结局图片名右下角
    public string endCond0;
    public string endCond1;
    public string endCond2;
}

[System.Serializable]
public class EndlistAttri
{
    public int endId; // 成就id
    public int endType; // 结局类型 1 2 3 4 bad eee good 5特殊 庄., 结局id 6-8死亡
    public string endName; // 特殊结局名称
    public string endContent; // 普通结局内容
    public string endImg; // 结局图片名右下角
    public string endCond0;
    public int endCond1;
    public int endCond2;
}

public class EndlistJsonToLists : MonoBehaviour
{

    private List<EndlistAttriRaw> m_EndlistList;

    public List<EndlistAttri> EndlistListAll;

    void Awake()
    {
        LoadEndDataFromJson();
    }

    private void LoadEndDataFromJson()
    {
        TextAsset endList = Resources.Load("JsonData/ending") as TextAsset;
        string jsonText = endList.text;
        m_EndlistList = JsonMapper.ToObject<List<EndlistAttriRaw>>(jsonText);
        foreach (var t in m_EndlistList)
        {
            EndlistAttri self = new EndlistAttri();
            self.endId = int.Parse(t.endId);
            self.endType = int.Parse(t.endType);
            self.endContent = t.endContent;
            self.endName = t.endName;
            self.endImg = t.endImg;
            self.endCond0 = t.endCond0;
            // endCond1 and endCond2 must be integer text. An empty or non-numeric value throws and
            // leaves the remaining rows unloaded.
            self.endCond1 = int.Parse(t.endCond1);
            self.endCond2 = int.Parse(t.endCond2);
            EndlistListAll.Add(self);
        }
        // The raw list is cleared after conversion; the typed entries remain.
        m_EndlistList.Clear();
    }

}
