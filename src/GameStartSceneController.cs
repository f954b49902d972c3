/*
 * Plays the opening dialogue. Start reveals the first chat bubble, and each mouse release reveals
 * the next until four are shown. The following release lifts the panel, fades in the title images
 * and enables the start button a second later. TitleFadeStartGame then fades everything out and
 * loads MainScene after one second. curSlideCount alone drives which step a click triggers.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStartSceneController : MonoBehaviour {

    /// <summary>
    /// Index of the next bubble to show. It reaches 4 after the last bubble and 5 after the title,
    /// so further clicks do nothing.
    /// </summary>
    public int curSlideCount = 0;

    public List<CanvasGroup> chatBubbles;

    // 对话框淡入淡出
    public CanvasGroup chatPanel;

    public Text titleText;
    public Text dateStart;

    public Image goHomeBtn;
    public Image goHome;

    public Button startbtn;

    // Use this for initialization
    void Start () {
        ToNextState();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            // chatBubbles needs at least four entries, since indexes 0 to 3 are shown.
            if (curSlideCount < 4)
            {
                ToNextState();
            }
            else if (curSlideCount == 4)
            {
                ChatBubbleAllFadeTitleIn();
            }
        }
	}

    void ToNextState()
    {
        chatBubbles[curSlideCount].DOFade(1,0.5f);
        // Rises 0.2 world units over one second while fading in over half a second.
        chatBubbles[curSlideCount].transform.DOMoveY(chatBubbles[curSlideCount].transform.position.y + 0.2f, 1);
        curSlideCount++;
    }

    void ChatBubbleAllFadeTitleIn()
    {
        Sequence titleFadeOutIn = DOTween.Sequence();
        //对话整体上移，按钮，标题淡入
        titleFadeOutIn.Append(chatPanel.transform.DOMoveY(0.2f, 0.5f)).Append(goHome.DOFade(1, 1));
        // Inserted at 0.2 seconds, so the button image fades during the panel move.
        titleFadeOutIn.Insert(0.2f, goHomeBtn.DOFade(1, 1));
        // Invoke calls by string name, so renaming ActiveStartButten breaks this without a compile
        // error.
        Invoke("ActiveStartButten", 1);
        print("四个对话都走了！");
        curSlideCount++;
    }

    void ActiveStartButten()
    {
        startbtn.enabled = true;
        print("按钮应该可以用了呀");
    }

    public void TitleFadeStartGame()
    {
        print("标题飞走，该转场啦");
        chatPanel.DOFade(0, 1);
        goHome.DOFade(0, 1);
        goHomeBtn.DOFade(0, 1);
        // The one-second delay matches the fades above.
        Invoke("StartGameScene", 1);
    }


    void StartGameScene()
    {
        _gameplayData._CheckPlayerPrefs();
        _gameplayData.EnterGame();
        SceneManager.LoadScene("Scenes/MainScene");
    }

}
