/*
 * Loads chat text in Awake from two resources: chatSendMsg fills sendMsgList and chatReplyMsg
 * fills replyMsgList. Sent messages are loaded first. Each SendMsg keeps its msgReply value as the
 * int msgReId, while each ReplyMsg has its own int replyId.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field names must match the JSON keys for JsonMapper to fill them.
/// </summary>
public class SendMsgRaw
{
    public string msgId;
    public string msgTitle;
    public string msgContent;
    public string msgReply;
}

public class ReplyMsgRaw
{
    public string replyId;
    public string replyContent;
}

[System.Serializable]
public class SendMsg
{
    public int msgId;
    public string msgTitle;
    public string msgContent;
    public int msgReId;
}

[System.Serializable]
public class ReplyMsg
{
    public int replyId;
    public string replyContent;
}

public class MsgJsonToList : MonoBehaviour
{
    private List<SendMsgRaw> sendMsgListRaw;  
    private List<ReplyMsgRaw> replyListRaw;

    public List<SendMsg> sendMsgList;
    public List<ReplyMsg> replyMsgList;

    void Awake()
    {
        LoadSendMsgToList();
        LoadReplyMsgToList();
    }

    private void LoadSendMsgToList()
    {
        TextAsset sendMsg = Resources.Load("JsonData/chatSendMsg") as TextAsset;
        string jsonText = sendMsg.text;
        sendMsgListRaw = JsonMapper.ToObject<List<SendMsgRaw>>(jsonText);
        foreach (var t in sendMsgListRaw)
        {
            SendMsg self = new SendMsg();
            // msgId and msgReply are parsed as ints, so every sent-message row needs numeric text
            // for both.
            self.msgId = int.Parse(t.msgId);
            self.msgTitle = t.msgTitle;
            self.msgContent = t.msgContent;
            self.msgReId = int.Parse(t.msgReply);
            sendMsgList.Add(self);
        }
        sendMsgListRaw.Clear();
    }

    private void LoadReplyMsgToList()
    {
        TextAsset replyMsg = Resources.Load("JsonData/chatReplyMsg") as TextAsset;  
        string jsonText = replyMsg.text;
        replyListRaw = JsonMapper.ToObject<List<ReplyMsgRaw>>(jsonText);
        foreach (var t in replyListRaw)
        {
            ReplyMsg self = new ReplyMsg();
            // Non-numeric reply ids throw and stop loading the rest of the replies.
            self.replyId = int.Parse(t.replyId);
            self.replyContent = t.replyContent;
            replyMsgList.Add(self);
        }
        // Both raw lists are cleared after conversion; the public lists keep the data.
        replyListRaw.Clear();
    }

}
