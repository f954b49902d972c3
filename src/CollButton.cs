/*
 * Handles clicks on one collection tile; Achievement.addCollItem fills in all of its public
 * fields. Clicking an unlocked tile shows its name and text on the shared board and sets the
 * shared equip button's sprite, label and CollEquieButton state. It also clears the NEW marker
 * through _gameplayData.addCollNum and moves the selection frame to the tile's cell. Clicking a
 * locked tile shows a hint and hides the frame and equip button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollButton : MonoBehaviour
{
    public CollectionAttri curAttri;
    public int showCollId;

    public Text CollDes;
    public GameObject ChooseColl;

    public GameObject EquieBtn;

    public Text CollTitle;

    public bool isShow;
    public bool canEquie;


    private Button thisBtn;


   private  void Start()
    {
        // addCollItem adds the Button alongside this component, so GetComponent finds it here.
        thisBtn = gameObject.GetComponent<Button>();

        thisBtn.onClick.AddListener(OnClick);
    }


    private void OnClick()
    {
        EquieBtn.SetActive(true);
        // showCollId arrives as the global index; mod 9 turns it into the cell on the current
        // page. Item 13 becomes cell 4, the centre, and repeating the step leaves it unchanged.
        showCollId %= 9;
        if (isShow)
        {
            CollTitle.text = curAttri.collName;
            CollDes.text = curAttri.collContent;
           

            if (canEquie)
            {
                //中间都显示成"摆放"
                //改equieBtn的样式和数字传过去
                EquieBtn.GetComponent<Image>().sprite = Resources.Load("UI/Collection/equiebtn", typeof(Sprite)) as Sprite;
                EquieBtn.GetComponent<CollEquieButton>().canEquie = true;
                EquieBtn.GetComponent<CollEquieButton>().CollId = curAttri.collId;

                EquieBtn.GetComponent<CollEquieButton>().CollImageBtn = thisBtn;


                // The label depends on the saved equip flag: "1" offers to remove the item,
                // anything else offers to place it.
                if (_gameplayData._collectEquieArray[curAttri.collId] == "1")
                {
                    EquieBtn.transform.Find("Text").GetComponent<Text>().text = "取消摆放";

                }
                else
                {
                    EquieBtn.transform.Find("Text").GetComponent<Text>().text = "摆放";
                }


            }
            else
            {
                //中间都显示成"等级不足"
                //改equieBtn的样式和数字传过去
                EquieBtn.transform.Find("Text").GetComponent<Text>().text = "等级不足";
                EquieBtn.GetComponent<Image>().sprite = Resources.Load("UI/Collection/equiebtn2", typeof(Sprite)) as Sprite;
                EquieBtn.GetComponent<CollEquieButton>().canEquie = false;
                EquieBtn.GetComponent<CollEquieButton>().CollId = curAttri.collId;
            }

            //检查右上角new标志是否去掉
            if (_gameplayData._collectArray[curAttri.collId] == "999")
            {
                //抹掉new标记，并且记录
                Destroy(gameObject.transform.Find("collImageNew").gameObject);

                _gameplayData.addCollNum(curAttri.collId, 1);
                                                          
            }



            ChooseColl.SetActive(true);
            //根据item在当前board的第几个，设置选中框位置

            //要知道当前是几个，转成 12345，得到判定
            //这只是展示的时候使用的坐标，和上面显示的顺序是对应的

            //9宫格右上角y应当是390 但是图片有偏差所以高了点
            switch (showCollId)
            {
                case 0:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293f, 637f);
                    break;
                case 1:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13f, 637f);

                    break;
                case 2:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322f, 637f);
                    break;
                case 3:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293f, 330f);
                    break;
                case 4:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13f, 330f);
                    break;
                case 5:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322f, 330f);
                    break;
                case 6:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(-293f, 20f);
                    break;
                case 7:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(13f, 20f);
                    break;
                case 8:
                    ChooseColl.GetComponent<RectTransform>().anchoredPosition = new Vector2(322f, 20f);
                    break;
                default: break;
            }





        }
        else
        {
            // Locked tiles show only the hint, so a frame or equip button left from an earlier
            // selection is hidden.
            ChooseColl.SetActive(false);
            EquieBtn.SetActive(false);
            CollTitle.text = "?????";
            CollDes.text = "解锁提示: " + curAttri.collHint;
            //点击锁住的收集，显示提示文字，不显示中间的设置按钮
            //不显示selecttor框


        }
    }

}
