/*
 * A chat bubble. ChatSystem sets msgStr right after the bubble is made, and Start shows that
 * text in the bubble's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBblAdaptor : MonoBehaviour {

	public string msgStr;

	void Start () {
		GetComponentInChildren<Text>().text = msgStr;
	}
}
