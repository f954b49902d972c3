/*
 * A component whose Start method is empty, so it adds no behaviour.
 */
using UnityEngine;
using DG.Tweening;

public class ChatBubbleFade : MonoBehaviour {

	void Start () {
	}
}
