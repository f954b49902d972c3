/*
 * Drives the main scene's on-screen interface: attribute bars and hint arrows sized from
 * _gameplayData values, the per-area option buttons built at runtime, the weekly date-change
 * animation, and the four-page ending sequence. Awake caches per-unit bar widths from the bars'
 * initial rect widths, and RefreshAttValue, ShowTimeHint and DisplayItemOptions scale by those
 * cached units. PlayEnding chooses four ending ids into endgameids and shows the first page.
 * ShowNextEnd then reveals pages two to four one click at a time, gated by canShowNextEnd, and
 * finishes with TotalPage's summary. SaveEvent appends the four ids as one entry to a
 * space-separated history in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainSceneUIControl : MonoBehaviour
{
    public GameObject RoomContainer;
    public Text dateDis;
    public GameObject DialogBox;
    public GameObject AchievementController;
    public GameObject newColl;
    public List<CollectionAttri> collListAll;
    /// <summary>
    /// widthPerTime is set in Awake as timeRect's starting width divided by 16, so that width
    /// stands for 16 time units; a 320-wide bar gives 20 per unit.
    /// </summary>
    [SerializeField] RectTransform timeRect; private float widthPerTime;
    [SerializeField] RectTransform comfortRect;
    [SerializeField] RectTransform joyRect;
    [SerializeField] RectTransform tireRect;
    /// <summary>
    /// widthPerPoint comes from comfortRect's starting width over 100 and is reused for the joy,
    /// tired and health bars, so all four share one 0–100 scale.
    /// </summary>
    [SerializeField] RectTransform healthRect; private float widthPerPoint;
    [SerializeField] HeadIconSwitch spirDis;
    [SerializeField] Transform healthUp;
    [SerializeField] Transform healthDn;
    [SerializeField] Transform comfortUp;
    [SerializeField] Transform comfortDn;
    [SerializeField] Transform tiredUp;
    [SerializeField] Transform tiredDn;
    [SerializeField] Transform joyUp;
    [SerializeField] Transform joyDn;
    [SerializeField] RectTransform timeCostRect;
    public float animLength;
    public GameObject roomNameBox;
    public CanvasGroup areaNameDis;
    public Text areaNameText;
    public RectTransform areaExpRect; private float areaExpOriWidth; private float areaExpOriHeight;
    public GameObject optionBtn;
    public Transform optionGroup;
    public Text optionText;
    public Text optionTitle;

    public CanvasGroup changeDayPanel;
    public Image changeDayBg;
    public CanvasGroup nextDayPanel;
    public Text changeDayDateText;

    public Transform endGamePnl;

    public Image endGameBg;
    public Image endTextBg;
    public Text endStory;
    public Text endName;
    public Text endContent;
    public Image endPage1;
    public Image endPage2;
    public Image endPage3;
    public Image endPage4;
    /// <summary>
    /// Page of the ending sequence now on screen: PlayEnding sets it to 1 and ShowNextEnd raises it
    /// up to 4.
    /// </summary>
    private int nowShowEndNum;

    public Button dropButton;
    public Button saveButton;

    private List<EndlistAttri> endListAll;
    private GameObject endImage1;
    private GameObject endImage2;
    private GameObject endImage3;
    private GameObject endImage4;

    /// <summary>
    /// The four chosen ending ids in page order: last-game ending, most-visited region, score band,
    /// dominant spirit. Each is parsed with int.Parse as an index into endListAll, used as a sprite
    /// name under UI/EndImage, and concatenated by SaveEvent.
    /// </summary>
    private string[] endgameids = { string.Empty, string.Empty, string.Empty, string.Empty };//record 4

    private GameObject dropDialog;
    /// <summary>
    /// Written from each option's id inside DisplayItemOptions and read afterwards to name the
    /// placeholder slots; with an empty option list it keeps whatever an earlier call left.
    /// </summary>
    private string optionidstr;
    private PlayerInputControl playerCtrl;
    private RectTransform expparent; //经验条的出生点
    /// <summary>
    /// Cleared while an ending page is fading in and set again after the wait, so ShowNextEnd
    /// ignores clicks until the current page has settled.
    /// </summary>
    private bool canShowNextEnd;

    // Start is called before the first frame update
    void Start()
    {
        //initial room setting
        ShowRoomCollItem();
    }
    /// <summary>
    /// Awake runs before Start, so the widths and sizes cached here are ready before any refresh
    /// call. The bars must be at full size in the scene when this runs, because every later width
    /// is computed from them.
    /// </summary>
    private void Awake()
    {
        //根据屏幕比例调整房间大小
        //越小的数扩大越多（1.7/1.8）

        endListAll = GetComponent<EndlistJsonToLists>().EndlistListAll;
        saveButton.onClick.AddListener(SaveEvent);
        expparent = areaExpRect.parent.GetComponent<RectTransform>();
        // Example: a 320-wide timeRect gives 20 per unit, so a current time of 8 later draws a
        // 160-wide bar.
        widthPerTime = timeRect.rect.width / 16;
        widthPerPoint = comfortRect.rect.width / 100;
        areaExpOriWidth = areaExpRect.rect.width;
        areaExpOriHeight = areaExpRect.rect.height;
        // Screen height over width is rounded to two places, and 1.77 is divided by it; a
        // 1920×1080 portrait screen gives 1.78, then 1.77/1.78 ≈ 0.99, so taller screens shrink
        // the room and shorter ones enlarge it.
        double scaleRateTemp = System.Math.Round(1.77 / System.Math.Round((float)Screen.height / Screen.width, 2), 2);
        RoomContainer.transform.localScale = new Vector3((float)scaleRateTemp, (float)scaleRateTemp, 1);

        //成就初始化
        collListAll = GetComponent<CollectionJsonToLists>().CollectionListAll;
        // The new-collection badge is shown while the saved flag is 1; ShowAchieve clears both.
        if (_gameplayData._haveNewColl == 1)
        {
            newColl.SetActive(true);
        }
    }

    /// <summary>
    /// Each index whose _collectEquieArray entry is "1" maps to a scene object named
    /// coll_&lt;index&gt;, whose sprite and outline are switched on. For any other entry only the
    /// outline is switched off. GameObject.Find returns only active objects, so inactive items are
    /// skipped.
    /// </summary>
    public void ShowRoomCollItem()
    {
        for (int i = 0; i < _gameplayData._collectEquieArray.Length; i++)
        {
            if (_gameplayData._collectEquieArray[i] == "1")
            {
                //show in room
                string curCollItemName = "coll_" + i;
                GameObject curCollItem = GameObject.Find(curCollItemName);
                print("collitem name is "+ curCollItemName);

                // Index with no matching active object in the scene: nothing to show, so move on.
                if (curCollItem == null) { continue; }//如果没有获得这个的话
                SpriteRenderer curCollitemImage = curCollItem.GetComponent<SpriteRenderer>();
                if (curCollitemImage)
                {
                    curCollitemImage.enabled = true;
                }
                if (curCollItem && curCollItem.GetComponent<cakeslice.Outline>())
                {
                    curCollItem.GetComponent<cakeslice.Outline>().enabled = true;
                }
            }
            else
            {
                // Here only the outline is turned off; the sprite renderer is left in whatever
                // state it already had.
                string curCollItemName = "coll_" + i;
                GameObject curCollItem = GameObject.Find(curCollItemName);
                if (curCollItem && curCollItem.GetComponent<cakeslice.Outline>())
                {
                    curCollItem.GetComponent<cakeslice.Outline>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Each Show*Hint method only switches one arrow on and never hides the opposite one, so
    /// showing up and then down leaves both visible until ClearHints runs.
    /// </summary>
    public void ShowHealthHint(bool up)
    {
        //true up false down
        if (up)
        {
            healthUp.gameObject.SetActive(true);
        }
        else
        {
            healthDn.gameObject.SetActive(true);
        }
    }

    public void ShowComfortHint(bool up)
    {
        if (up)
        {
            comfortUp.gameObject.SetActive(true);
        }
        else
        {
            comfortDn.gameObject.SetActive(true);
        }
    }

    public void ShowTiredHint(bool up)
    {
        if (up)
        {
            tiredUp.gameObject.SetActive(true);
        }
        else
        {
            tiredDn.gameObject.SetActive(true);
        }
    }

    public void ShowJoyHint(bool up)
    {
        if (up)
        {
            joyUp.gameObject.SetActive(true);
        }
        else
        {
            joyDn.gameObject.SetActive(true);
        }
    }

    public void ShowTimeHint(float t)
    {
        timeCostRect.gameObject.SetActive(true);
        // A zero-duration tween sets the width at once: t units times widthPerTime, keeping
        // timeRect's height; t = 2 at 20 per unit gives 40.
        timeCostRect.DOSizeDelta(new Vector2(t * widthPerTime, timeRect.rect.height), 0);
    }

    public void ClearHints()
    {
        healthUp.gameObject.SetActive(false);
        healthDn.gameObject.SetActive(false);

        comfortUp.gameObject.SetActive(false);
        comfortDn.gameObject.SetActive(false);

        tiredUp.gameObject.SetActive(false);
        tiredDn.gameObject.SetActive(false);

        joyUp.gameObject.SetActive(false);
        joyDn.gameObject.SetActive(false);

        timeCostRect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each bar tweens over animLength to its current value times the cached unit width, keeping
    /// its height. For example, comfort 50 on a 200-wide bar gives 100.
    /// </summary>
    public void RefreshAttValue()
    {
        float tempt = _gameplayData._curTime;
        timeRect.DOSizeDelta(new Vector2(widthPerTime * tempt, timeRect.rect.height), animLength);

        float tempc = _gameplayData._curComfort;
        comfortRect.DOSizeDelta(new Vector2(widthPerPoint * tempc, comfortRect.rect.height), animLength);
        comfortRect.GetComponent<AttriColorChg>().RefreshColor(tempc);


        float tempjoy = _gameplayData._curJoy;
        joyRect.DOSizeDelta(new Vector2(widthPerPoint * tempjoy, joyRect.rect.height), animLength);
        joyRect.GetComponent<AttriColorChg>().RefreshColor(tempjoy);

        float tempTire = _gameplayData._curTired;
        tireRect.DOSizeDelta(new Vector2(widthPerPoint * tempTire, tireRect.rect.height), animLength);
        // Tiredness is inverted before colouring, so tired 30 is coloured as 70 and a high
        // tiredness gets the same colour as a low value on the other bars.
        tireRect.GetComponent<AttriColorChg>().RefreshColor(100 - tempTire);

        float tempHealth = _gameplayData._curHealth;
        healthRect.DOSizeDelta(new Vector2(widthPerPoint * tempHealth, healthRect.rect.height), animLength);
        healthRect.GetComponent<AttriColorChg>().RefreshColor(tempHealth);

    }

    private void RefreshSpiritDis()
    {
        print("RefreshSpiritDis");
        spirDis.ChangeHeadIcon(_gameplayData._curSpirit);
    }

    //开始右下角日期的切换动画
    public void ChangeDayAnim(int curDate)
    {
        // Clears the option menu and hides the room name before the panel covers the screen.
        ClearCurOptMenu();
        roomNameBox.SetActive(false);
        changeDayPanel.gameObject.SetActive(true);
        print("ChangeDayAnim");
        changeDayDateText.text = (curDate).ToString();

        //每周渐出，渐入效果
        Sequence s = DOTween.Sequence();
        // Order matters: the change-day panel fades in (0.5s), the next-day panel fades in (0.5s),
        // a 0.5s hold, then the change-day panel fades out. Only after that do the bars, the head
        // icon and the panel's deactivation run, about 2s after the call.
        s.Append(changeDayPanel.DOFade(1, 0.5f)).Append(nextDayPanel.DOFade(1, 0.5f)).AppendInterval(0.5f).Append(changeDayPanel.DOFade(0, 0.5f)).AppendCallback(RefreshAttValue).AppendCallback(RefreshSpiritDis).AppendCallback(DisableChangedayPanel);

        // The week label updates immediately, while the sequence is still playing.
        dateDis.text = "第" + (curDate).ToString() + "周";
    }

    private void DisableChangedayPanel()
    {
        changeDayPanel.gameObject.SetActive(false);
    }

    private void showRoomContainer()
    {
        RoomContainer.SetActive(true);
    }

    public void ClearCurOptMenu()
    {
        // Destroy only takes effect at the end of the frame, so childCount and the child indexes
        // stay stable while this loop runs.
        for (int i = 0; i < optionGroup.childCount; i++)
        {
            Destroy(optionGroup.GetChild(i).gameObject);
        }

        areaNameDis.gameObject.SetActive(false);
        ClearHints();

        optionText.text = "接下来做点什么好呢。。？";
        optionTitle.text = " ";
    }

    /// <summary>
    /// Each option gets a background object with an OptionButton and a Button, plus a 100×100 icon
    /// child, all under optionGroup. The row is then padded to six slots with placeholders, and the
    /// first placeholder uses the normal artwork.
    /// </summary>
    public void DisplayItemOptions(List<OptionAttri> options)
    {
        //有文字描述是options，没有的其他item
        int index = 0;
        foreach (OptionAttri eachOption in options)
        {
            //选项本身
            GameObject option = new GameObject();
            option.name = "option" + eachOption.optionId;
            Image image = option.AddComponent<Image>();

            //背景框
            GameObject optionbg = new GameObject();
            optionbg.name = "optionbg";
            Image imagebg = optionbg.AddComponent<Image>();
            optionbg.GetComponent<RectTransform>().SetParent(optionGroup);
            optionbg.transform.localScale = new Vector3(1, 1, 1);
            imagebg.sprite = Resources.Load("UI/options/bg", typeof(Sprite)) as Sprite;
            optionbg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);

            option.GetComponent<RectTransform>().SetParent(optionbg.transform);
            // The icon id keeps the first two digits, forces a 0, and appends the fourth digit:
            // optionId 1234 gives "120" and then "1204", loading UI/options/option_1204_icon. Ids
            // need at least four characters.
            optionidstr = eachOption.optionId.ToString().Substring(0, 2) + "0";
            string useroptionid = optionidstr + eachOption.optionId.ToString().Substring(3, 1);
            string imageStr = "UI/options/option_" + useroptionid + "_icon";
            image.sprite = Resources.Load(imageStr, typeof(Sprite)) as Sprite;
            option.transform.localScale = new Vector3(1, 1, 1);
            option.transform.position = new Vector3(0, 0, 0);//把初始选项图标放到中下
            option.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);

            optionbg.AddComponent<OptionButton>();
            optionbg.AddComponent<Button>();
            optionbg.GetComponent<OptionButton>().curOption = eachOption;
            optionbg.GetComponent<OptionButton>().optionText = this.optionText;
            optionbg.GetComponent<OptionButton>().optionTitle = this.optionTitle;
            // Each slot is one sixth of the experience bar's parent width; with a width of 600,
            // option index 2 gets playPosx 200.
            float disWidth = index * (expparent.rect.width / 6); //格子长度
            optionbg.GetComponent<OptionButton>().playPosx = disWidth;

            index++;
        }
        //添加灰色icon
        float newExpx = options.Count * (expparent.rect.width / 6);
        areaExpRect.anchoredPosition = new Vector2(newExpx, 0);
        if (options.Count < 6)
        {
            for (int j = options.Count; j < 6; j++)
            {
                // The placeholder id is the first digit of optionidstr, then the slot number, then
                // "01"; with "120" and j = 4 this gives "1401".
                string optionid = optionidstr.Substring(0, 1) + j + "01";
                GameObject gray = new GameObject();
                gray.name = "option" + optionid;
                Image grayImage = gray.AddComponent<Image>();

                GameObject graybg = new GameObject();
                graybg.name = "disableOption";
                Image graybgImage = graybg.AddComponent<Image>();
                graybg.GetComponent<RectTransform>().SetParent(optionGroup);
                graybg.transform.localScale = new Vector3(1, 1, 1);
                string imageStr;
                // The slot directly after the real options keeps the normal background and icon;
                // every later slot uses the gray versions.
                if (j == options.Count)
                {
                    //第一个灰色是可以选的
                    imageStr = "UI/options/bg";
                }
                else
                {
                    imageStr = "UI/options/gray/bg2";
                }
                graybgImage.sprite = Resources.Load(imageStr, typeof(Sprite)) as Sprite;
                graybg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);

                gray.GetComponent<RectTransform>().SetParent(graybg.transform);
                if (j == options.Count)
                {
                    //第一个灰色是可以选的
                    imageStr = "UI/options/option_" + optionid + "_icon";
                }
                else
                {
                    imageStr = "UI/options/gray/option_" + optionid + "_icon";
                }
                grayImage.sprite = Resources.Load(imageStr, typeof(Sprite)) as Sprite;
                gray.transform.localScale = new Vector3(1, 1, 1);
                gray.transform.position = new Vector3(0, 0, 0);//把初始选项图标放到中下
                gray.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            }
        }

        areaNameDis.gameObject.SetActive(true);
        ClearHints();
    }

    /// <summary>
    /// Fill runs inversely from 0.85 down to 0.15: expDisPercent 0 gives 0.85, 1 gives 0.15, and
    /// 0.5 gives 0.5.
    /// </summary>
    public void DisplayAreaLv(string areaName, float expDisPercent)
    {
        areaNameText.text = areaName;
        areaExpRect.GetComponent<Image>().fillAmount = (float)((1 - expDisPercent) * 0.7 + 0.15);
    }

    public void ShowRoomName()
    {
        //一次房间位置切换之后显示名字
        Vector3 oriPos = roomNameBox.transform.position;
        // The box starts half its x distance further left and slides back over 1s; x = 400 starts
        // at 200, and x = -400 starts at -600.
        float tempX = (float)(oriPos.x - System.Math.Abs(oriPos.x * 0.5));
        Vector3 tempPos = new Vector3(tempX, oriPos.y, oriPos.z);

        roomNameBox.SetActive(true);
        roomNameBox.transform.position = tempPos;
        roomNameBox.transform.DOMove(oriPos, 1);
    }

    /// <summary>
    /// Builds four ending pages: [0] from the previous ending, [1] from the most-visited region,
    /// [2] from the score, [3] from the dominant spirit. Only page one fades in; pages two to four
    /// start transparent and wait for ShowNextEnd.
    /// </summary>
    public void PlayEnding()
    {
        ClearCurOptMenu();

        endGamePnl.gameObject.SetActive(true);

        print("endid" + _gameplayData._lastGameEnding);
        string endtemp = string.Empty;
        // Previous endings 16–20 and 21–25 both map to "01"–"05" (16 and 21 give "01"). Zero or
        // negative values give "00", and any other positive value leaves the string empty.
        if (_gameplayData._lastGameEnding > 0)
        {
            switch (_gameplayData._lastGameEnding)
            {
                case 16:
                    endtemp = "01";
                    break;
                case 17:
                    endtemp = "02";
                    break;
                case 18:
                    endtemp = "03";
                    break;
                case 19:
                    endtemp = "04";
                    break;
                case 20:
                    endtemp = "05";
                    break;
                case 21:
                    endtemp = "01";
                    break;
                case 22:
                    endtemp = "02";
                    break;
                case 23:
                    endtemp = "03";
                    break;
                case 24:
                    endtemp = "04";
                    break;
                case 25:
                    endtemp = "05";
                    break;
                default:
                    break;
            }
        }
        else
        {
            endtemp = "00";
        }

        endPage1.sprite = Resources.Load("UI/EndImage/" + endtemp, typeof(Sprite)) as Sprite;
        endgameids[0] = endtemp;

        //按照区域访问的最大的次数
        print("exp " + PlayerPrefs.GetInt("CurExerciseCount") + " read " + PlayerPrefs.GetInt("CurReadingCount") + " bed " + PlayerPrefs.GetInt("CurBedroomCount") + " live " + PlayerPrefs.GetInt("CurLivingCount") + " kit " + PlayerPrefs.GetInt("CurKitchenCount"));
        // Order is bedroom, living, reading, kitchen, exercise. The strict > keeps the earlier
        // region on ties, so equal counts pick bedroom.
        int[] count = { PlayerPrefs.GetInt("CurBedroomCount"), PlayerPrefs.GetInt("CurLivingCount"), PlayerPrefs.GetInt("CurReadingCount"), PlayerPrefs.GetInt("CurKitchenCount"), PlayerPrefs.GetInt("CurExerciseCount") };
        print(count);
        int maxLock = 0;

        for (int i = 1; i <= 4; i++)
        {
            if (count[i] > count[maxLock])
            {
                maxLock = i;
            }
        }

        string regionEnd;
        if (maxLock == 4)
        {
            regionEnd = "10";
        }
        else
        {
            // Regions 0–3 give "06"–"09", and exercise (4) gives "10"; for example, reading (index
            // 2) gives "08".
            regionEnd = "0" + (maxLock + 6);
        }

        endPage2.sprite = Resources.Load("UI/EndImage/" + regionEnd, typeof(Sprite)) as Sprite;
        endgameids[1] = regionEnd;

        //最后总分数结局
        float curScore = PlayerPrefs.GetFloat("CurScore");
        int scoreTempId = -1;//根据分数更改数据
        // Score bands of 100 points: below 200 gives 11 and 500 or more gives 15; a score of 350
        // gives 13.
        if (curScore < 200f)
        {
            scoreTempId = 11;
        }
        else if (curScore < 300f)
        {
            scoreTempId = 12;
        }
        else if (curScore < 400f)
        {
            scoreTempId = 13;
        }
        else if (curScore < 500f)
        {
            scoreTempId = 14;
        }
        else
        {
            scoreTempId = 15;
        }
        endPage3.sprite = Resources.Load("UI/EndImage/" + scoreTempId, typeof(Sprite)) as Sprite;
        endgameids[2] = scoreTempId.ToString();

        int spiritTempid = -1;//根据精神抉择【0-4】多添加5个结局
        Debug.Log(_gameplayData._curSpiritArray);
        Debug.Log(_gameplayData._curSpiritArray[0] + " " +
            _gameplayData._curSpiritArray[1] + " " +
            _gameplayData._curSpiritArray[2] + " " +
            _gameplayData._curSpiritArray[3] + " " +
            _gameplayData._curSpiritArray[4]);
        maxLock = 0;

        // Same argmax as the region count, ties going to the lower index. Each spirit pairs with
        // one attribute check that picks between 16–20 and 21–25; for example, spirit 1 with
        // comfort 85 gives 22.
        for (int i = 1; i <= 4; i++)
        {
            if (_gameplayData._curSpiritArray[i] > _gameplayData._curSpiritArray[maxLock])
            {
                maxLock = i;
            }
        }

        switch (maxLock)
        {
            case 0:
                if (_gameplayData._curTired > 20)
                {
                    spiritTempid = 16;
                }
                else
                {
                    spiritTempid = 21;
                }
                break;
            case 1:
                if (_gameplayData._curComfort < 80)
                {
                    spiritTempid = 17;
                }
                else
                {
                    spiritTempid = 22;
                }
                break;
            case 2:
                if (_gameplayData._curJoy < 80)
                {
                    spiritTempid = 18;
                }
                else
                {
                    spiritTempid = 23;
                }
                break;
            case 3:
                if (_gameplayData._curHealth < 80)
                {
                    spiritTempid = 19;
                }
                else
                {
                    spiritTempid = 24;
                }
                break;
            case 4:
                if (_gameplayData._curJoy < 94)
                {
                    spiritTempid = 20;
                }
                else
                {
                    spiritTempid = 25;
                }
                break;

        }

        endPage4.sprite = Resources.Load("UI/EndImage/" + spiritTempid, typeof(Sprite)) as Sprite;
        endgameids[3] = (spiritTempid).ToString();

        // Stores the spirit id, which lies in the same 16–25 range that the first switch maps to
        // pages "01"–"05".
        PlayerPrefs.SetInt("LastGameEnding", spiritTempid);

        canShowNextEnd = false;
        Image textBtn = endGamePnl.Find("nextend").GetComponent<Image>();
        Sequence s = DOTween.Sequence();
        // Pages 2–4 and the next button are made transparent instantly, and endContent shows the
        // first ending's entry ("03" indexes 3). Then the background fades in over 1s and page one
        // over 0.2s. Clicks are allowed only after a further 2s wait.
        s.Append(endPage2.DOFade(0, 0)).Append(endPage3.DOFade(0, 0)).Append(endPage4.DOFade(0, 0)).Append(textBtn.DOFade(0, 0)).
            AppendCallback(() => { endContent.text = endListAll[int.Parse(endgameids[0])].endContent; }).
            Append(endGameBg.DOFade(1, 1)).Append(endPage1.DOFade(1, 0.2f)).
            AppendInterval(2).AppendCallback(() => { canShowNextEnd = true; }).
            Append(textBtn.DOFade(1, 0.1f));
        nowShowEndNum = 1;


        _gameplayData._ChangeIsGaming(0);
        _gameplayData._ChangeGameRoundCount();
    }

    /// <summary>
    /// Each accepted click raises nowShowEndNum and fades in the child named EndPage&lt;n&gt;, with
    /// the text from endgameids[n-1]. Once page 4 is reached, the next accepted click shows the
    /// summary and the spirit ending's name instead.
    /// </summary>
    public void ShowNextEnd()
    {
        if (canShowNextEnd && nowShowEndNum >= 4)
        {
            TotalEngGame();
            // canShowNextEnd is not cleared in this branch, so further clicks repeat the summary.
            endContent.text = endListAll[int.Parse(endgameids[3])].endName;

            Image t = endGamePnl.Find("nextend").GetComponent<Image>();
            t.DOFade(0, 0);
        }
        else if (canShowNextEnd)
        {
            nowShowEndNum++;

            Image nextendImage = endGamePnl.Find("EndPage" + nowShowEndNum).GetComponent<Image>();
            Image textbtn = endGamePnl.Find("nextend").GetComponent<Image>();
            Sequence s = DOTween.Sequence();
            // The lambdas read nowShowEndNum when they run, not when they are queued.
            s.Append(textbtn.DOFade(0, 0)).AppendCallback(() => { canShowNextEnd = false; endContent.text = endListAll[int.Parse(endgameids[nowShowEndNum - 1])].endContent; }).
                Append(nextendImage.DOFade(1, 0.2f)).AppendInterval(1).AppendCallback(() => { canShowNextEnd = true; }).Append(textbtn.DOFade(1, 0.1f));

        }

    }

    private void TotalEngGame()
    {

        // TotalPage is called through Invoke by its method name, so renaming TotalPage breaks this
        // call without any compile error.
        Invoke("TotalPage", 0.0f);
    }

    //最后的完成页面
    private void TotalPage()
    {
        Transform box = endGamePnl.Find("finishbox");
        //显示四张小表情
        Image endImage1 = box.Find("endimage1").GetComponent<Image>();
        endImage1.sprite = Resources.Load("UI/EndImage/" + endgameids[0], typeof(Sprite)) as Sprite;
        Image endImage2 = box.Find("endimage2").GetComponent<Image>();
        endImage2.sprite = Resources.Load("UI/EndImage/" + endgameids[1], typeof(Sprite)) as Sprite;
        Image endImage3 = box.Find("endimage3").GetComponent<Image>();
        endImage3.sprite = Resources.Load("UI/EndImage/" + endgameids[2], typeof(Sprite)) as Sprite;
        Image endImage4 = box.Find("endimage4").GetComponent<Image>();
        endImage4.sprite = Resources.Load("UI/EndImage/" + endgameids[3], typeof(Sprite)) as Sprite;
        box.gameObject.SetActive(true);
        dropButton.gameObject.SetActive(true);
        saveButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// The four ids are joined with no separator, for example "03", "08", "13", "22" become
    /// "03081322", and stored as one space-separated entry. Splitting an empty string still yields
    /// one element, which is why the string's length is tested rather than the array's.
    /// </summary>
    private void SaveEvent()
    {
        print("save");
        string endstr = PlayerPrefs.GetString("endArray");
        string newendstr = endgameids[0]
            + endgameids[1]
            + endgameids[2]
            + endgameids[3];
        string[] endtpArray = endstr.Split(' ');
        if (endstr.Length > 0)
        {
            // With 20 or more entries stored, the oldest is removed before the new one is added,
            // so the list never grows from there.
            if (endtpArray.Length >= 20)
            {
                //满了 更新状态 删掉之前的一个 加上现在的一个
                List<string> endtpList = new List<string>(endtpArray);

                endtpList.RemoveAt(0);
                endtpList.Add(newendstr);

                string strNew = string.Join(" ", endtpList.ToArray());
                PlayerPrefs.SetString("endArray", strNew);
            }
            else
            {
                PlayerPrefs.SetString("endArray", endstr + " " + newendstr);
            }
        }
        else
        {
            PlayerPrefs.SetString("endArray", newendstr);
        }
        print("end array");
        print(PlayerPrefs.GetString("endArray"));
    }

    public void CancelEvent()
    {
        print("cancel");
        Destroy(dropDialog);
    }

    public void BackToStart()
    {
        // A new LoadScene component is added on every call; GetComponent returns the first one on
        // the object.
        gameObject.AddComponent<LoadScene>();
        gameObject.GetComponent<LoadScene>().ChangeScene("StartScene");
    }

    public void ShowAchieve()
    {
        newColl.SetActive(false);
        // Clears the saved flag so that Awake no longer shows the badge on later loads.
        _gameplayData._ChangeHaveNewColl(0);
    }
}
