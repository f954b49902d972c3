/*
 * Builds the achievement screen's two panels from saved PlayerPrefs strings: a paged grid of
 * collection items, nine per page, and a paged grid of unlocked endings, four per page. Awake
 * pulls the collection and ending definition lists from sibling components, then Start finds the
 * panel children, counts pages and fills the first page of each grid. Every tile is a GameObject
 * assembled in code from Image, Text and Button components, and the paging methods destroy the
 * current children before rebuilding the slice for the new page. Collection tiles get a CollButton
 * wired to the shared title, description, selection frame and equip button. Ending tiles open a
 * large detail panel, and the index remembered there lets DropEnd remove that ending from the save
 * and rebuild the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Achievement : MonoBehaviour
{

    public GameObject endingGamePnl;
    public GameObject CollectionGamePnl;
    public GameObject BigEndPnl;
    public Font CoolFont;

    /// <summary>
    /// Definitions read from sibling components in Awake; entry i lines up with position i in the
    /// saved collection counts.
    /// </summary>
    private List<CollectionAttri> collListAll;
    private List<EndlistAttri> endListAll;

    private GameObject endingGameContent;

    private GameObject CollectionContent;


    /// <summary>
    /// Saved ending codes split on spaces; each code is read as four two-character fields.
    /// InitEndList leaves it unassigned when the saved string is empty.
    /// </summary>
    private string[] endArray;
    /// <summary>
    /// Saved per-item collection counts split on commas; the paging loops parse entry i and compare
    /// it with collListAll[i].needCount.
    /// </summary>
    private string[] CollSaveArray;

    private Text CollectionTitle;
    private Text CollectionDes;

    private GameObject EquieBtn;
    private GameObject nextColl;
    private GameObject prveColl;
    private GameObject ChooseColl;
    private Text CollPageNumShow;

    /// <summary>
    /// 1-based current collection page. CollTotalPagenum is ceil(count / 9), so 20 items give 3
    /// pages.
    /// </summary>
    private int CollPageNow;
    private double CollTotalPagenum;

    //当前显示的ending页数
    private int pageNow;

    //一共多少页
    private double endpagenum;

    //右键
    private GameObject nextend;
    //左键
    private GameObject prveend;

    private GameObject pagenum;

    /// <summary>
    /// Index into endArray of the ending last opened by clickBigEnd; DropEnd removes the entry at
    /// this index.
    /// </summary>
    private int showBigEndNum;

    // Use this for initialization
    void Start()
    {

        // Order matters: InitCollList caches the child objects and the page count that
        // ReadCollArray uses.
        InitCollList();
        
        InitEndList();

        ReadCollArray();


    }


    void Awake()
    {
        // Awake runs before Start, so both lists are in place before any page is built.
        // CollectionJsonToLists and EndlistJsonToLists must sit on the same GameObject.
        _gameplayData._CheckPlayerPrefs();
        collListAll = gameObject.GetComponent<CollectionJsonToLists>().CollectionListAll;
        endListAll = gameObject.GetComponent<EndlistJsonToLists>().EndlistListAll;
    }


    // Update is called once per frame
    void Update()
    {
    }


    public void InitCollList()
    {
       // Child names must match the scene hierarchy; if Find returns null, the .gameObject access
       // throws.
       CollectionContent = CollectionGamePnl.transform.Find("content").gameObject;

        nextColl = CollectionGamePnl.transform.Find("next_end").gameObject;
        prveColl = CollectionGamePnl.transform.Find("prve_end").gameObject;
        ChooseColl= CollectionGamePnl.transform.Find("collImageChooseBg").gameObject;
        CollPageNumShow = CollectionGamePnl.transform.Find("pagenum").gameObject.GetComponent<Text>();
        EquieBtn= CollectionGamePnl.transform.Find("equieBtn").gameObject;

        //get collection board
        GameObject collBoard = CollectionGamePnl.transform.Find("collborad").gameObject;
      
        CollectionTitle = collBoard.transform.Find("colltitle").gameObject.GetComponent<Text>();
        CollectionDes = collBoard.transform.Find("colldes").gameObject.GetComponent<Text>();

        int totalcount = collListAll.Count;
        // Dividing by 9.0 forces floating-point division so Ceiling rounds a partial page up: 10
        // items give 2 pages, 9 items give 1.
        CollTotalPagenum = System.Math.Ceiling(totalcount / 9.0);
        CollPageNow = 1;
        CollPageNumShow.text = CollPageNow + "/" + CollTotalPagenum;
        print("collcount-" + totalcount + " " + CollTotalPagenum);

    }


    public void ReadCollArray()
    {

        // Resets the grid to page 1 from the saved "collectArray" string. It hides the selection
        // frame and equip button because no tile is selected after a rebuild.
        nextColl.SetActive(true);
        ChooseColl.SetActive(false);
        EquieBtn.SetActive(false);

        CollPageNow = 1;

        int totalcount = collListAll.Count;
        CollTotalPagenum = System.Math.Ceiling(totalcount / 9.0);
        CollPageNow = 1;
        CollPageNumShow.text = CollPageNow + "/" + CollTotalPagenum;

        prveColl.SetActive(false);



        //先清空当前
        foreach (Transform child in CollectionContent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old tiles still exist briefly
            // beside the new ones.
            Destroy(child.gameObject);
        }



        string CollectSaveStr = PlayerPrefs.GetString("collectArray");
        print("readcoll array collectionSaveArray");
        print(CollectSaveStr);

        // Split gives one string per item. int.Parse below throws if an entry is missing or not
        // numeric.
        CollSaveArray = CollectSaveStr.Split(',');

        // The first page always draws indices 0–8, so both collListAll and the saved array need at
        // least nine entries.
        for (int i = 0; i < 9; i++)
        {
            //从collListAll读数字
            int demandCount =collListAll[i].needCount;



            //从读取出来的字符串里，读数字
            int CurrentCount = int.Parse(CollSaveArray[i]);

            // An item counts as unlocked once its saved count reaches needCount. For example, a
            // count of 3 with needCount 3 shows the item, while a count of 2 gives the locked
            // tile.
            print("cur count is " + CurrentCount + "and demand count is "+demandCount);

            //显示
            if (CurrentCount >= demandCount)
            {
                //直接显示标题和图片，一会读到collListAll的属性 向board赋值，然后图片显示
                addCollItem(i, true, collListAll[i]);
            }
            else   //否则显示灰色图片，显示问号
            {
                addCollItem(i, false, collListAll[i]);
            }



        }
    }




    //读取结局数组，显示本局解锁的结局
    private void InitEndList()
    {
        // InitEndList is also re-run by DropEnd, so these lookups and the hidden paging controls
        // reset the panel each time.
        endingGameContent = endingGamePnl.transform.Find("content").gameObject;

        nextend = endingGamePnl.transform.Find("next_end").gameObject;
        prveend = endingGamePnl.transform.Find("prve_end").gameObject;
        pagenum= endingGamePnl.transform.Find("pagenum").gameObject;
        prveend.SetActive(false);
        nextend.SetActive(false);
        pagenum.SetActive(false);

        //在的结局
        string endarraystr = PlayerPrefs.GetString("endArray");
        print("end array is " + PlayerPrefs.GetString("endArray"));

        // An empty saved string means no ending has been recorded, so the panel stays empty with
        // paging hidden.
        if (endarraystr.Length == 0)
        {
            return; //读不到没有开启过结局，直接返回
        }

        // Codes are separated by single spaces, matching the string.Join in DropEnd.
        endArray = endarraystr.Split(' ');


        // Four tiles fit on a page. With six endings there are ceil(6 / 4.0) = 2 pages; the first
        // four are drawn here and the rest by nextEnding.
        if (endArray.Length > 4)
        {
            nextend.SetActive(true);
            pagenum.SetActive(true);
            endpagenum = System.Math.Ceiling(endArray.Length / 4.0);
            pageNow = 1;
            pagenum.GetComponent<Text>().text = pageNow + "/" + endpagenum;


            for (int j = 0; j < 4; j++)
            {
                addEndingItem(j, endArray[j]);

            }



        }
        else
        {
            for (int i = 0; i < endArray.Length; i++)
            {

                addEndingItem(i, endArray[i]);




            }
        }
        

    }


    //返回开始界面或者其他
    public void showCollection()
    {
        // Only toggles panel visibility; neither grid is rebuilt here.
        print("showCollection");

        endingGamePnl.SetActive(false);
        CollectionGamePnl.SetActive(true);



    }

    //其他界面返回开始界面
    public void showEnding()
    {
        endingGamePnl.SetActive(true);
        CollectionGamePnl.SetActive(false);
        print("showEnding");

    }

    //添加成就项
    private void addCollItem(int collId, bool isShow, CollectionAttri curColl)
    {

        // Builds one tile: a root with RectTransform and Button, a background, and for unlocked
        // items the icon, either an equip corner mark or a gray overlay, and a NEW badge.
        GameObject collbg = new GameObject();

        collbg.name = "collitem" + collId;
        RectTransform trans = collbg.AddComponent<RectTransform>();//添加RectTransform组件

        // Parented under the grid's content object, which every paging method clears before
        // rebuilding.
        trans.SetParent(CollectionContent.transform);//把自己(子类)挂在父类下面

        trans.sizeDelta = new Vector2(1.5f,1.5f);//大小



        collbg.transform.localScale = Vector3.one;//缩放比例为1


        //成就背景--------------------------------
        GameObject collImagebg = new GameObject();

        collImagebg.name = "collImagebg";
        Image collImagebg_image = collImagebg.AddComponent<Image>();
        collImagebg.GetComponent<RectTransform>().SetParent(collbg.transform);
        collImagebg.transform.localScale = Vector3.one;

        //true设置成就背景
        bool canEquip = false;
        if (isShow)
        {
         
            // Unlocked items use the collbg background; locked items get discollbg in the else
            // branch and nothing else.
            collImagebg_image.sprite = Resources.Load("UI/Collection/collbg", typeof(Sprite)) as Sprite;

            //图片显示---------
            GameObject collImageBig = new GameObject();
            collImageBig.name = "collImageBig";
            Image collImageBigImage = collImageBig.AddComponent<Image>();
            collImageBig.GetComponent<RectTransform>().SetParent(collbg.transform);
            collImageBig.transform.localScale = Vector3.one;
            // The icon is loaded by global item index, so Resources needs UI/Collection/icon/0,
            // icon/1 and so on.
            collImageBigImage.sprite = Resources.Load("UI/Collection/icon/" + collId, typeof(Sprite)) as Sprite;
            collImageBigImage.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(190f, 190f);


            // Equipping requires each of the five areaLv entries to be at or below a current area
            // level in _gameplayData. Being short on any one area gives the gray overlay instead
            // of the corner mark.
            print("see if coll lv match"+ curColl.areaLv[0] + "," + _gameplayData._curBedroomLv + "," + curColl.areaLv[1] + "," + _gameplayData._curExerciseLv + "," + curColl.areaLv[2] + "," + _gameplayData._curReadingLv + "," + curColl.areaLv[3] + "," + _gameplayData._curKitchenLv + "," + curColl.areaLv[4] + "," + _gameplayData._curLivingLv);

            //判断是否能装备
            if (curColl.areaLv[0] <= _gameplayData._curBedroomLv
                &&curColl.areaLv[1]<= _gameplayData._curLivingLv
                &&curColl.areaLv[2] <= _gameplayData._curReadingLv
                &&curColl.areaLv[3] <= _gameplayData._curKitchenLv
                &&curColl.areaLv[4] <= _gameplayData._curExerciseLv)
            {
                //设置成可装备样式
                canEquip = true;
                print("this coll should be CAN EQUIP: " + curColl.collName);

                //成就装备角标---------
                GameObject collImageequiebtn = new GameObject();
                collImageequiebtn.name = "collImageequiebtn";
                Image collImageequiebtn_image = collImageequiebtn.AddComponent<Image>();
                collImageequiebtn.GetComponent<RectTransform>().SetParent(collbg.transform);
                collImageequiebtn.transform.localScale = Vector3.one;
                collImageequiebtn_image.sprite = Resources.Load("UI/Collection/isequie", typeof(Sprite)) as Sprite;
                collImageequiebtn_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(70f, 70f);

                collImageequiebtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(90f, -95f);

                // The corner mark is always built for equippable items but is hidden while
                // _collectEquieArray holds "0" for this index.
                if (_gameplayData._collectEquieArray[collId] == "0")
                {
                    collImageequiebtn.SetActive(false);

                }


            }
            else//设置成不可装备样式
            {
                //成就灰色---------
                GameObject collImagegray = new GameObject();
                collImagegray.name = "collImagegray";
                Image collImagegray_image = collImagegray.AddComponent<Image>();
                collImagegray.GetComponent<RectTransform>().SetParent(collbg.transform);
                collImagegray.transform.localScale = Vector3.one;
                collImagegray_image.sprite = Resources.Load("UI/Collection/gray", typeof(Sprite)) as Sprite;
                collImagegray_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 250f);




            }



            //NEW新角标---------
            GameObject collImageNew = new GameObject();
            collImageNew.name = "collImageNew";
            Image collImageNew_image = collImageNew.AddComponent<Image>();
            collImageNew.GetComponent<RectTransform>().SetParent(collbg.transform);
            collImageNew.transform.localScale = Vector3.one;
            collImageNew_image.sprite = Resources.Load("UI/Collection/new", typeof(Sprite)) as Sprite;
            collImageNew_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 50f);

            collImageNew.GetComponent<RectTransform>().anchoredPosition =new Vector2(90f, 110f);

            // The NEW badge is created hidden. It appears only when the saved count for this item
            // is exactly 999, a value CollButton clears on click.
            collImageNew.SetActive(false);

            int collCount = int.Parse(_gameplayData._collectArray[collId]);
            if (collCount == 999)
            {

                collImageNew.SetActive(true);

            }




        }
        else
        {
            collImagebg_image.sprite = Resources.Load("UI/Collection/discollbg", typeof(Sprite)) as Sprite;

        }
       
        // Both locked and unlocked backgrounds end up 250x250 at the same spot.
        collImagebg_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(250f, 250f);
        collImagebg_image.transform.position = new Vector3(0f, 0f, 0f);

        // CollButton and Button go on the same root; CollButton.Start looks the Button up, and
        // both exist by the time Start runs.
        collbg.AddComponent<CollButton>();
        collbg.AddComponent<Button>();
        // The shared board objects are passed by reference, so every tile drives the same title,
        // description, frame and equip button.
        collbg.GetComponent<CollButton>().curAttri = curColl;
        collbg.GetComponent<CollButton>().CollTitle = CollectionTitle;
        collbg.GetComponent<CollButton>().CollDes = CollectionDes;
        collbg.GetComponent<CollButton>().isShow = isShow;
        collbg.GetComponent<CollButton>().ChooseColl = ChooseColl;
        collbg.GetComponent<CollButton>().showCollId = collId;
        collbg.GetComponent<CollButton>().EquieBtn = EquieBtn;
        collbg.GetComponent<CollButton>().canEquie = canEquip;

    }





    //收集页面。上一页
    public void prveCollPage()
    {

        // Going back always lands on a full earlier page, so the loop below runs to CollPageNow *
        // 9; leaving page 2 redraws indices 0–8.
        nextColl.SetActive(true);
        ChooseColl.SetActive(false);
        EquieBtn.SetActive(false);

        // The previous button hides on reaching page 1, while the next button is shown again.
        CollPageNow -= 1;
        CollPageNumShow.text = CollPageNow + "/" + CollTotalPagenum;

        if (CollPageNow == 1)
        {
            prveColl.SetActive(false);
        }



        //先清空当前
        foreach (Transform child in CollectionContent.transform)
        {Destroy(child.gameObject);}


       

        //每次加9 减去1页图片 读当前collArray[0+i page]
        for (int i = (CollPageNow - 1) * 9; i < CollPageNow * 9; i++)
        {
            //从collListAll读数字
            int demandCount = collListAll[i].needCount;



            //从collArray读数字
            int CurrentCount = int.Parse(CollSaveArray[i]);


            //显示
            if (CurrentCount >= demandCount)
            {
                //直接显示标题和图片，一会读到collListAll的属性 向board赋值，然后图片显示
                addCollItem(i, true, collListAll[i]);
            }
            else   //否则显示灰色图片，显示问号
            {
                addCollItem(i, false, collListAll[i]);
            }



        }
    }

    //收集页面。下一页
    public void nextCollPage()
    {
        // A page change clears any selection, so the frame and equip button are hidden until a
        // tile is clicked.
        prveColl.SetActive(true);
        EquieBtn.SetActive(false); 
        ChooseColl.SetActive(false);
        CollPageNow += 1;
        CollPageNumShow.text = CollPageNow + "/" + CollTotalPagenum;

        // CollTotalPagenum is a double; the int compares equal to it once the last page is
        // reached.
        if (CollPageNow == CollTotalPagenum)
        {
            nextColl.SetActive(false);
        }


        //先清空当前
        foreach (Transform child in CollectionContent.transform)
        {Destroy(child.gameObject);}


       
        // endInt caps the slice at the end of the list. With 20 items, page 3 draws indices 18 and
        // 19 only.
        int endInt=0;
        //每次加9 减去1页图片 读当前collArray[0+i page]
        if ((collListAll.Count) > (9 * CollPageNow))
        {

            endInt = CollPageNow * 9;

        }
        else
        {
            nextColl.SetActive(false);

            endInt = collListAll.Count;
        }
        //最后一页不满9个item所以这里不能写定
        for (int i = (CollPageNow - 1) * 9; i < endInt; i++)
        {
            //从collListAll读数字
            int demandCount = collListAll[i].needCount;



            //从collArray读数字
            int CurrentCount = int.Parse(CollSaveArray[i]);


            //显示
            if (CurrentCount >= demandCount)
            {
                //直接显示标题和图片，一会读到collListAll的属性 向board赋值，然后图片显示
                addCollItem(i, true, collListAll[i]);
            }
            else   //否则显示灰色图片，显示问号
            {
                addCollItem(i, false, collListAll[i]);
            }



        }
    }







    //右滑
    public void nextEnding()
    {
        // Mirrors nextCollPage for endings, with four tiles per page.
        prveend.SetActive(true);
        pageNow += 1;
        pagenum.GetComponent<Text>().text = pageNow + "/" + endpagenum;
        if (pageNow == endpagenum)
        {
            nextend.SetActive(false);
        }

        //先清空当前
        foreach (Transform child in endingGameContent.transform){Destroy(child.gameObject);}

        int endInt;
        // With six endings, page 2 draws indices 4 and 5 and hides the next button.
        if (endArray.Length > 4 * pageNow)
        {

            endInt = pageNow * 4;

        }
        else
        {
            nextend.SetActive(false);

            endInt = endArray.Length;
        }
        //最后一页不满4个item所以这里不能写定
        for (int j = (pageNow - 1) * 4; j < endInt; j++)
        {


            addEndingItem(j, endArray[j]);

        }
    }

    //左滑
    public void prveEnding()
    {
        // Earlier pages are always full, so the loop runs through pageNow * 4 without a bound
        // check.
        nextend.SetActive(true);

        pageNow -= 1;
        pagenum.GetComponent<Text>().text = pageNow + "/" + endpagenum;
        if (pageNow == 1)
        {
            prveend.SetActive(false);
        }

        //先清空当前
        foreach (Transform child in endingGameContent.transform){Destroy(child.gameObject);}

        for (int i = (pageNow - 1) * 4; i < pageNow * 4; i++)
        {
            addEndingItem(i, endArray[i]);
        }
    }

    //丢弃结局，丢弃的时候要重新取结局，刷新界面
    public void DropEnd()
    {
        // Rebuilds the saved list without the entry at showBigEndNum, then re-runs InitEndList,
        // which returns to page 1.
        print("end array");
        print(PlayerPrefs.GetString("endArray"));
        List<string> endlist = new List<string>();
        print(endArray.Length);
        //遍找到当前结局删掉，再存进去
        for (int i = 0; i < endArray.Length; i++)
        {
            //添加不是当前结局
            if (i != showBigEndNum)
            {
                endlist.Add(endArray[i]);
            }

        }



        string[] remainEndArray = endlist.ToArray();
        print(remainEndArray.Length);
        //重新设置到数组里面
        string curEndStr = string.Join(" ", endlist.ToArray());
        print(curEndStr);
        // Written back space-separated so InitEndList's Split(' ') reads the same form. Dropping
        // the only ending stores an empty string, which InitEndList treats as no endings.
        PlayerPrefs.SetString("endArray", curEndStr);

        //先清空当前
        foreach (Transform child in endingGameContent.transform)
        {
            Destroy(child.gameObject);
        }

        //重新加载界面
        InitEndList();
    }

    //添加结局项,并循环图片在里面
    private void addEndingItem(int id, string type)
    {

        // Builds one ending tile: four part images, a background, a click handler that opens the
        // detail panel, and a caption.
        GameObject endbg = new GameObject();
        endbg.name = "endbg" + id;
        endbg.AddComponent<RectTransform>();//添加RectTransform组件
        endbg.GetComponent<RectTransform>().SetParent(endingGameContent.transform);//把自己(子类)挂在父类下面



        float rectposx =0f;
        float rectposy = 0f; 
        // The slot comes from id % 4, so positions repeat on every page. Index 5 lands in slot 1,
        // the top right at (225, 332).
        switch (id % 4)
        {
            case 0:
                rectposx = -253f;
                rectposy = 332f;
                break;

            case 1:
                rectposx = 225f;
                rectposy = 332f;
                break;

            case 2:
                rectposx = -253f;
                rectposy = -246f;
                break;
            case 3:
                rectposx = 225f;
                rectposy = -246f;
                break;
        }






        endbg.GetComponent<RectTransform>().anchoredPosition = new Vector2(rectposx, rectposy);

        endbg.GetComponent<RectTransform>().sizeDelta = new Vector2(420f, 550f);//大小


        endbg.transform.localScale = Vector3.one;//缩放比例为1
        



        // The four part images are added to the tile before the background and the caption.
        showEndImage(endbg, type,  rectposx, rectposy);



        //结局背景
        GameObject endImagebg = new GameObject();

        endImagebg.name = "endImagebg";
        Image endImagebg_image = endImagebg.AddComponent<Image>();
        endImagebg.GetComponent<RectTransform>().SetParent(endbg.transform);
        endImagebg_image.sprite = Resources.Load("UI/EndImage/endbg2", typeof(Sprite)) as Sprite;
        endImagebg_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(420f, 550f);
        endImagebg_image.transform.localScale = Vector3.one;
        endImagebg_image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);


        //点击打开这个结局
        endbg.AddComponent<Button>();
        Button thisEndButton = endbg.GetComponent<Button>();
        // The delegate captures this tile's code and global id, so each button opens its own
        // ending.
        thisEndButton.onClick.AddListener(delegate () {

            clickBigEnd(type, id);

        });



        print("substring 啥啥啥 " + int.Parse(type.Substring(6, 2)));
        print("endlist count is " + endListAll.Count);
        // The last two characters of the code, parsed as an int, index endListAll for the caption.
        // A code ending in "07" reads endListAll[7].
        string endstr = endListAll[int.Parse(type.Substring(6, 2))].endName;
        



        GameObject endText = new GameObject();

        endText.name = "endtext";
        Text endtextText = endText.AddComponent<Text>();
        endtextText.text = endstr;
        endtextText.font = CoolFont;
        endtextText.fontSize = 40;
        endtextText.resizeTextForBestFit = true;
        endtextText.resizeTextMinSize = 10;
        endtextText.resizeTextMaxSize = 40;
        // Each channel is given on a 0–255 scale and divided by 255, because Unity's Color takes
        // 0–1 floats.
        endtextText.color = new Color(87f / 255f, 69f / 255f, 57f / 255f);

        endtextText.alignment = TextAnchor.MiddleCenter;

        endText.GetComponent<RectTransform>().SetParent(endbg.transform);

        endText.GetComponent<RectTransform>().anchoredPosition = new Vector2(1.8f, -220f);

        endText.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(371f, 70f);
        endText.transform.localScale = Vector3.one;


    }


    //点击打开这个结局
    private void clickBigEnd(string endtype, int id)
    {
        // Stores the global index so DropEnd knows which endArray entry to remove.
        showBigEndNum = id;
        BigEndPnl.SetActive(true);
        GameObject componObj1 = BigEndPnl.transform.Find("end1").gameObject;
        Image componImg1 = componObj1.GetComponent<Image>();

        // Each two-character field of the code names a sprite under UI/EndImage, the same mapping
        // showEndImage uses for the tile.
        componImg1.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(0, 2), typeof(Sprite)) as Sprite;

        GameObject componObj2 = BigEndPnl.transform.Find("end2").gameObject;
        Image componImg2 = componObj2.GetComponent<Image>();
        componImg2.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(2, 2), typeof(Sprite)) as Sprite;


        GameObject componObj3 = BigEndPnl.transform.Find("end3").gameObject;
        Image componImg3 = componObj3.GetComponent<Image>();
        componImg3.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(4, 2), typeof(Sprite)) as Sprite;


        GameObject componObj4 = BigEndPnl.transform.Find("end4").gameObject;
        Image componImg4 = componObj4.GetComponent<Image>();
        componImg4.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(6, 2), typeof(Sprite)) as Sprite;


        //结局的题目
        string endstr = endListAll[int.Parse(endtype.Substring(6, 2))].endName;


        GameObject componObjtitle = BigEndPnl.transform.Find("name").gameObject;
        Text componText = componObjtitle.GetComponent<Text>();

        componText.text = endstr;


    }




    private void showEndImage(GameObject endboard, string endtype,  float posx, float posy)
    {
        // Places the code's four fields as 200x200 images in a 2x2 arrangement inside the tile.
        GameObject componObj1 = new GameObject();
        componObj1.name = "endimage1";
        
        Image componImg1 = componObj1.AddComponent<Image>();
        componImg1.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(0, 2), typeof(Sprite)) as Sprite;

        componObj1.GetComponent<RectTransform>().SetParent(endboard.transform);
        componObj1.SetActive(true);
        //根据物品大小算出来的位置向量
        componImg1.transform.position = new Vector3(-0.54f + posx, 0.73f + posy, 0);



        componImg1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-101f, 148f);
        componImg1.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);
        componImg1.transform.localScale = Vector3.one;



        GameObject componObj2 = new GameObject();
        componObj2.name = "endimage2";

        Image componImg2 = componObj2.AddComponent<Image>();
        componImg2.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(2, 2), typeof(Sprite)) as Sprite;

        componObj2.GetComponent<RectTransform>().SetParent(endboard.transform);

        componObj2.SetActive(true);


        componImg2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(103f, 147f);
        componImg2.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);
        componImg2.transform.localScale = Vector3.one;




        GameObject componObj3 = new GameObject();
        componObj3.name = "endimage3";



        Image componImg3 = componObj3.AddComponent<Image>();
        componImg3.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(4, 2), typeof(Sprite)) as Sprite;

        componObj3.GetComponent<RectTransform>().SetParent(endboard.transform);


        componObj3.SetActive(true);


        componImg3.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-101f, -68f);
        componImg3.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);
        componImg3.transform.localScale = Vector3.one;


        GameObject componObj4 = new GameObject();
        componObj4.name = "endimage4";

        Image componImg4 = componObj4.AddComponent<Image>();
        componImg4.sprite = Resources.Load("UI/EndImage/" + endtype.Substring(6, 2), typeof(Sprite)) as Sprite;

        componObj4.GetComponent<RectTransform>().SetParent(endboard.transform);
        componObj4.SetActive(true);

        componImg4.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(107f, -68f);
        componImg4.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 200f);
        componImg4.transform.localScale = Vector3.one;






    }



}
