/*
 * A button that, when clicked, finds the ChatSystem on the EventSystem object, sends the message
 * chosen by msgId, then destroys its own GameObject, so it works only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendMsgButton : MonoBehaviour
{
    public int msgId;

    public ChatSystem chatSys;

    public Button thisBtn;

    // Start is called before the first frame update
    void Start()
    {
        thisBtn = gameObject.GetComponent<Button>();
        thisBtn.onClick.AddListener(SendThisMessage);

    }

    void SendThisMessage()
    {
        chatSys = GameObject.Find("EventSystem").GetComponent<ChatSystem>();
        chatSys.SendNewMsgWithString(msgId);

        Destroy(gameObject);
    }
}
