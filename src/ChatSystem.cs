/*
 * Runs the chat panel. Idle options come from the MsgJsonToList list on the same object, filtered
 * by mood id range, and are shown as buttons beside up to two triggered options. Sending an option
 * adds its text as a left bubble, spends 0.5 time through MainStatsCulculate on GlobalController,
 * refreshes the UI and frees its slot. 0.6 seconds later, the reply linked by msgReId is added as
 * a right bubble; curReplyIds queues those links, one a send, so each delayed reply takes its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChatSystem : MonoBehaviour {

	public Transform chatContent;
	public GameObject bblLeftPre;
	public GameObject bblRightPre;

	public MsgJsonToList msgLists;
	public List<SendMsg> idleMsgList;

	public Transform sendMsgOptionRect;
	public GameObject sendMsgOptBtnPre;



	/// <summary>
	/// A slot value of 0 means free; ClearSendMsg sets a slot back to 0 when its message is sent.
	/// </summary>
	public int[] sendMsgIdList = new int[3];  //0 for idle 1,2 for triggered

	private Queue<int> curReplyIds = new Queue<int> ();

	private GameObject globalController;

	// Use this for initialization
	void Start () {
		msgLists = this.gameObject.GetComponent<MsgJsonToList> ();
		globalController = GameObject.Find ("GlobalController");
	}

	/// <summary>
	/// Mood spr keeps ids from spr*1000+10000 up to the next thousand, so mood 3 keeps 13000 to
	/// 13999; any other value leaves the list empty.
	/// </summary>
	public void GetIdleListOfCurSprit(int spr)
	{
		idleMsgList.Clear ();

		switch (spr) {
			case 1:
				foreach (var msg in msgLists.sendMsgList) {
					if(msg.msgId>=11000 && msg.msgId <12000)
					{
						idleMsgList.Add(msg);
					}
				}
				break;

			case 2:
				foreach (var msg in msgLists.sendMsgList) {
					if(msg.msgId>=12000 && msg.msgId <13000)
					{
						idleMsgList.Add(msg);
					}
				}
				break;

			case 3:
				foreach (var msg in msgLists.sendMsgList) {
					if(msg.msgId>=13000 && msg.msgId <14000)
					{
						idleMsgList.Add(msg);
					}
				}
				break;

			case 4:
				foreach (var msg in msgLists.sendMsgList) {
					if(msg.msgId>=14000 && msg.msgId <15000)
					{
						idleMsgList.Add(msg);
					}
				}
				break;

			case 5:
				foreach (var msg in msgLists.sendMsgList) {
					if(msg.msgId>=15000 && msg.msgId <16000)
					{
						idleMsgList.Add(msg);
					}
				}
				break;

			default:
				break;

		}
	}

	public void ClearAllMsgOptions()
	{
		for (int i = 0; i < sendMsgOptionRect.childCount; i++) {
				Destroy (sendMsgOptionRect.GetChild (i).gameObject);
		}

		for (int j = 0; j < chatContent.childCount; j++) {
				Destroy (chatContent.GetChild (j).gameObject);
		}
	}

	/// <summary>
	/// idleMsgList must not be empty, or indexing with the range result throws.
	/// </summary>
	public void GetRandomIdleMsg(){
		int rIndex = Random.Range (0, idleMsgList.Count);
		sendMsgIdList [0] = idleMsgList [rIndex].msgId;
		GenerateSendMsgOptBtn (idleMsgList [rIndex].msgId);
	}

	/// <summary>
	/// Keeps at most two triggered options. When both slots are taken, the slot 1 button is
	/// destroyed, slot 2 moves to slot 1 and the new id takes slot 2.
	/// </summary>
	public void AddTriggeredMsgToList(int trigMsgId)
	{
		if (sendMsgIdList [0] == 0) {
					print ("generate a new idle opt");
					GetRandomIdleMsg ();
		}

		if (sendMsgIdList[1] == 0)
		{
			sendMsgIdList[1] = trigMsgId;
			GenerateSendMsgOptBtn(trigMsgId);
		}
		else if(sendMsgIdList[2] == 0)
		{
			sendMsgIdList[2] = trigMsgId;
			GenerateSendMsgOptBtn(trigMsgId);
		}
		else
		{
			for (int i = 0; i < sendMsgOptionRect.childCount; i++) {
				SendMsgButton tempbtn = sendMsgOptionRect.GetChild (i).gameObject.GetComponent<SendMsgButton>();
				if(tempbtn.msgId == sendMsgIdList[1])
				{
					Destroy(tempbtn.gameObject);
					break;
				}
			}

			sendMsgIdList[1] = sendMsgIdList[2];
			sendMsgIdList[2] = trigMsgId;
			GenerateSendMsgOptBtn(trigMsgId);
		}
	}

	public void ClearSendMsg(int delId)
	{
		for(int i=0;i<sendMsgIdList.Length;i++)
		{
				if(sendMsgIdList[i] == delId)
				{
						sendMsgIdList[i] = 0;
				}
		}
	}

	public void GenerateSendMsgOptBtn(int id)
	{
		GameObject tempSendBtnGo = Instantiate (sendMsgOptBtnPre);
			tempSendBtnGo.GetComponent<SendMsgButton>().msgId = id;
			// id must exist in sendMsgList, since Find returns null otherwise and reading the
			// title throws.
			string text = msgLists.sendMsgList.Find(msg => msg.msgId == id).msgTitle;
			tempSendBtnGo.GetComponentInChildren<Text>().text = text;
			tempSendBtnGo.transform.SetParent(sendMsgOptionRect);
			tempSendBtnGo.transform.localScale = Vector3.one;
	}

	public void SendNewMsgWithString(int msgId)
	{
		GameObject tempLeftChatBbl = GameObject.Instantiate (bblLeftPre);
		SendMsg tempMsg = msgLists.sendMsgList.Find (se => se.msgId == msgId);
		curReplyIds.Enqueue (tempMsg.msgReId);
		tempLeftChatBbl.GetComponent<ChatBblAdaptor> ().msgStr = tempMsg.msgContent;
		tempLeftChatBbl.transform.SetParent (chatContent);
		tempLeftChatBbl.transform.localScale = Vector3.one;
		globalController.GetComponent<MainStatsCulculate> ().ChangeTimeLeft (0.5f);
		this.transform.GetComponent<MainSceneUIControl> ().RefreshAttValue ();
		ClearSendMsg (msgId);
		Invoke ("SendReplyMsg", 0.6f);
	}

	public void SendReplyMsg()
	{
		GameObject tempRightChatBbl = GameObject.Instantiate (bblRightPre);
		int curReplyId = curReplyIds.Dequeue ();
		ReplyMsg tempReplyMsg = msgLists.replyMsgList.Find (re => re.replyId == curReplyId);
		tempRightChatBbl.GetComponent<ChatBblAdaptor> ().msgStr = tempReplyMsg.replyContent;
		tempRightChatBbl.transform.SetParent (chatContent);
		tempRightChatBbl.transform.localScale = Vector3.one;
		print ("should have reply msg sent");
	}
}
