/*
 * A menu option button that works in two clicks. The first click highlights it, shows its text and
 * attribute hints, and adds a play icon. A second click confirms it, unless the parent OptionGroup
 * reports an animation in progress. Confirming counts collection unlocks, applies the option
 * through MainStatsCulculate, moves and animates the character, and saves collections.
 * OptionGroup.ResetUnselectButtons keeps only one button in the group selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class OptionButton : MonoBehaviour
{
    /// <summary>
    /// The option this button shows and applies; it must be set before the first click.
    /// </summary>
    public OptionAttri curOption;
    public Text optionText;
    public Text optionTitle;
    public int showOptionId;
    public float playPosx;
    private MainStatsCulculate statsManager;
    private MainSceneUIControl uiController;
    private OutlineManager outlineManager;

    private Button thisBtn;
    private GameObject player;
    private GameObject dialogBox;

    private Animation anim;

    private SoundEffectManager soundManager;

    private GameObject OptionPnl;

    private Transform optionPlaytran;

    /// <summary>
    /// When set, the next click confirms instead of selecting; OptionGroup clears it when a sibling
    /// button is picked.
    /// </summary>
    private bool _isSelectingThis;


    // Use this for initialization
    void Start()
    {
        // Scene objects are looked up by name, and "MainCanvas" must contain a child named
        // "dialogBox".
        thisBtn = gameObject.GetComponent<Button>();
        player = GameObject.Find("Char");

        uiController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundEffectManager>();
        outlineManager = GameObject.Find("Main Camera").GetComponent<OutlineManager>();

        GameObject CanvasPnl = GameObject.Find("MainCanvas");
        dialogBox = CanvasPnl.transform.Find("dialogBox").gameObject;

        thisBtn.onClick.AddListener(OnClick);

    }

    public bool isSelected
    {
        set
        {
            _isSelectingThis = value;
        }
    }
    private void OnClick()
    {
        // Every sibling except the one named "disableOption" gets the plain background back before
        // this button is highlighted.
        cleanChoose();
        Image optionImg = gameObject.GetComponent<Image>();

        if (!_isSelectingThis)//判断当前选择状态=能被选择/或者是未选择
        {
            optionImg.sprite = Resources.Load("UI/options/bg2",
      typeof(Sprite)) as Sprite;

            optionText.text = curOption.optionContent;
            optionTitle.text = curOption.optionName;

            isSelected = true;
            GetComponentInParent<OptionGroup>().ResetUnselectButtons(curOption.optionId);
            AttriHint();

            soundManager.PlaySoundEffect(1);

            //选中之后添加播放按钮
            optionPlaytran = uiController.optionGroup.Find("optionbg/optionPlaybtn");
            if (optionPlaytran != null)
            {
                Destroy(optionPlaytran.gameObject);
            }

            GameObject imgObj = new GameObject();
            imgObj.name = "optionPlaybtn";
            Image img = imgObj.AddComponent<Image>();
            imgObj.GetComponent<RectTransform>().SetParent(gameObject.transform);
            imgObj.transform.localScale = Vector3.one;
            img.sprite = Resources.Load
      ("UI/options/play", typeof(Sprite)) as Sprite;
            img.transform.GetComponent<RectTransform>()
            .sizeDelta = new Vector2(150, 150);
            imgObj.GetComponent<RectTransform>()
                .anchoredPosition = new Vector2(0, 0);

        }
        else if (_isSelectingThis)//被选择的状态，再按一次===/点击播放
        {
            // Confirm clicks are ignored while the group's animation flag is set.
            if (!GetComponentInParent<OptionGroup>().isPlayingAnim)
            {
                calAchieve();
                isSelected = false;
                soundManager.PlaySoundEffect(2);

                //选择播放后取消播放btn
                optionPlaytran = uiController.optionGroup.Find("optionbg/optionPlaybtn");
                // The icon made on the first click is found again by its path and removed.
                Destroy(optionPlaytran.gameObject);
                //返回结果状态
                optionText.text = "接下来做点什么好呢..？";
                optionTitle.text = " ";
                optionImg.sprite = Resources.Load
          ("UI/options/bg", typeof(Sprite)) as Sprite;
            }
            else
            {
                print("正在播放动画");
            }
        }
    }

    /// <summary>
    /// For each unlock entry, the count at the same index in unlockCount is added, and a negative
    /// id ends the list. A stored count that is at least needCount and below 900 awards the item
    /// and is rewritten as 999, which stays above 900 so the item is never awarded twice. For
    /// example, with need 5 and a count of 5 read back, the popup shows and 999 is stored.
    /// </summary>
    private void calAchieve()
    {

        for (int i = 0; i < curOption.unlockAchieve.Length; i++)
        {
            int achieveId = curOption.unlockAchieve[i];

            if (achieveId < 0)
            {
                print("cold <0");
                break;
            }
            _gameplayData.addCollNum(achieveId, curOption.unlockCount[i]);


            int collCount = int.Parse(_gameplayData._collectArray[achieveId]);
            if (collCount >= uiController.collListAll[achieveId].needCount && collCount < 900)
            {
                collCount = 999;
                dialogBox.SetActive(true);
                Text text = dialogBox.transform.Find("content").GetComponent<Text>();
                text.text = "获得了<color=#FFE992FF>"
                    + uiController.collListAll[achieveId].collName + "</color>！";
                Transform img = dialogBox.transform.Find("image");
                img.GetComponent<Image>().sprite = Resources.Load("UI/Collection/icon/" +
                    achieveId, typeof(Sprite)) as Sprite;
                img.gameObject.SetActive(true);
                outlineManager.CancelOutline(false);

                _gameplayData._ChangeHaveNewColl(1);
                uiController.newColl.SetActive(true);

                CollectionAttri collAtt = uiController.collListAll[achieveId];
                // The item is placed in the room only when every area's level meets its
                // requirement, in the order bedroom, living, reading, kitchen, exercise; otherwise
                // the "notnow" note is shown.
                if ((collAtt.areaLv[0] <= _gameplayData._curBedroomLv)
                    && (collAtt.areaLv[1] <= _gameplayData._curLivingLv)
                    && (collAtt.areaLv[2] <= _gameplayData._curReadingLv)
                    && (collAtt.areaLv[3] <= _gameplayData._curKitchenLv)
                    && (collAtt.areaLv[4] <= _gameplayData._curExerciseLv))
                {
                    _gameplayData.SaveEquieColl(achieveId);

                    dialogBox.transform.Find("notnow").gameObject.SetActive(false);
                    string temp_b = "coll_" + achieveId;
                    GameObject collBack = GameObject.Find(temp_b);
                    SpriteRenderer sr = collBack.GetComponent<SpriteRenderer>();
                    if (collBack.GetComponent<cakeslice.Outline>())
                        collBack.GetComponent<cakeslice.Outline>().enabled = true;
                    sr.enabled = true;
                }
                else
                {
                    dialogBox.transform.Find("notnow").gameObject.SetActive(true);
                }

                //成就横幅时间

                DG.Tweening.Sequence endAnim = DOTween.Sequence();
                // The popup closes itself after two seconds.
                endAnim.AppendInterval(2).AppendCallback(()=> { dialogBox.SetActive(false); });

            }
            else
            {
                print("并不大于");
            }


            _gameplayData._collectArray[achieveId] = collCount.ToString();

        }
        // Stats are applied only after all unlocks are counted, and collections are saved last.
        ChooseThisOpt();

        _gameplayData.SaveColl();
    }

    private void cleanChoose()
    {
        Transform optG = uiController.optionGroup;
        for (int i = 0; i < optG.childCount; i++)
        {
            GameObject obj = optG.GetChild(i).gameObject;
            if (obj.name != "disableOption")
            {
                Image img = obj.GetComponent<Image>();
                img.sprite = Resources.Load
                    ("UI/options/bg", typeof(Sprite)) as Sprite;
            }
        }
    }


    /// <summary>
    /// For each attribute, a positive change shows an up hint, a negative one a down hint, and zero
    /// shows none; the time cost is always shown.
    /// </summary>
    private void AttriHint()
    {
        uiController.ClearHints();
        if (curOption.healthChg < 0)
        {
            uiController.ShowHealthHint(false);
        }
        else if (curOption.healthChg > 0)
        {
            uiController.ShowHealthHint(true);
        }

        if (curOption.comfortChg < 0)
        {
            uiController.ShowComfortHint(false);
        }
        else if (curOption.comfortChg > 0)
        {
            uiController.ShowComfortHint(true);
        }

        if (curOption.tiredChg < 0)
        {
            uiController.ShowTiredHint(false);
        }
        else if (curOption.tiredChg > 0)
        {
            uiController.ShowTiredHint(true);
        }

        if (curOption.joyChg < 0)
        {
            uiController.ShowJoyHint(false);
        }
        else if (curOption.joyChg > 0)
        {
            uiController.ShowJoyHint(true);
        }
        uiController.ShowTimeHint(curOption.timeCost);
    }


    /// <summary>
    /// ChangeScore runs before the attribute setters so it sees the values from before this option,
    /// and zero changes skip their setters. Time is taken after the attributes and may schedule the
    /// day change.
    /// </summary>
    private void ChooseThisOpt()
    {
        statsManager = GameObject.Find("GlobalController")
                .GetComponent<MainStatsCulculate>();
        if (curOption.pressureScore != 0)
        {
            statsManager.ChangeScore(curOption);
        }

        if (curOption.tiredChg != 0)
        {
            statsManager.ChangeTiredValue(curOption.tiredChg);
        }
        if (curOption.joyChg != 0)
        {
            statsManager.ChangeJoyValue(curOption.joyChg);
        }
        if (curOption.comfortChg != 0)
        {
            statsManager.ChangeComfortValue(curOption.comfortChg);
        }
        if (curOption.healthChg != 0)
        {
            statsManager.ChangeHealthValue(curOption.healthChg);
        }
        statsManager.ChangeTimeLeft(curOption.timeCost);


        // The character is placed at the option's position at a fixed depth of −6, and its
        // animation is chosen by id.
        Vector3 charnewPos = new Vector3(curOption.animPosX,
            curOption.animPosY, -6);
        player.transform.localPosition = charnewPos;
        player.GetComponent<Animator>().SetInteger("TrigAnimId", curOption.animTrigId);
        player.GetComponent<Animator>().SetBool("PlayAnim", true);
        uiController.ClearHints();
        //各属性数值修改
        uiController.RefreshAttValue();

        // Each confirmed option gives the chosen area one experience point, which may level up the
        // room and rebuild the menu.
        statsManager.AreaExpGain(1);
        statsManager.AreaCountGain();
        statsManager.CountOptRepeatTimes(curOption.optionId);

    }
}
