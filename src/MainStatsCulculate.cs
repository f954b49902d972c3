/*
 * Tracks the day-by-day stats of a room-care game: time left in the day, score, a spirit tier, and
 * four attributes kept within 0–100 (tiredness, joy, comfort, health). Every change is mirrored
 * into the static _gameplayData store. On start it copies the saved values in, builds one level
 * record per room area, spawns each area's room prefab and then starts the day. Option clicks from
 * OptionButton feed ChangeScore, the Change*Value setters, ChangeTimeLeft, and the area experience
 * and repeat checks. Running out of time schedules ChangeDay, which recomputes the spirit tier
 * from the attributes and rebuilds the day's item list for that tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MainStatsCulculate : MonoBehaviour
{

    //一天最大单位
    private float curTimeLeft;
    /// <summary>
    /// Within this class it is only set in Start; score gains go straight to _gameplayData.
    /// </summary>
    public float curScore;
    /// <summary>
    /// Spirit tier from 1 to 5, chosen at the end of each day; it filters the day's items and picks
    /// the music track and the idle chat lines.
    /// </summary>
    public int curSpriValue;
    private float curTiredValue;
    private float curJoyValue;
    private float curComfortValue;
    private float curHealthValue;

    /// <summary>
    /// The last confirmed option id and how many times in a row it was repeated after the first
    /// pick; CountOptRepeatTimes uses both for the repeat penalty.
    /// </summary>
    private int lastOptId;
    private int repeatTime;

    private MainSceneUIControl UIController;
    private ChatSystem chatController;
    private PlayerInputControl playerCtrl;
    private OutlineManager outlineManager;
    private CharacterManager charManager;

    /// <summary>
    /// Static tables read from sibling JSON loader components in Start.
    /// </summary>
    private List<OptionAttri> optionListAll;
    private List<AreaLv> lvListAll;
    /// <summary>
    /// Items whose spiritDem equals the current spirit tier, rebuilt by StartNewDay.
    /// </summary>
    public List<ItemToOpt> itemListOfCurDay;

    /// <summary>
    /// Live level record for each area loaded by LoadAreaLvList. On level-up an area's record is
    /// replaced by a new one rather than edited; curChoosingArea points at the record that receives
    /// experience.
    /// </summary>
    public List<CurAreaLvs> curAreaLvList;
    public CurAreaLvs curChoosingArea;

    private Transform choosingAreaParent; //当前选中房间的父节点
    /// <summary>
    /// Item whose options are currently shown; GetItemOptions sets it and AreaLevelUp reuses its
    /// name to refresh the menu.
    /// </summary>
    public ItemToOpt curItem;
    private int lastOpt;
    private int combo;

    private int enddays = 9; //结局天数定制


    private void Awake()
    {
        // Controllers are looked up by scene object name, so objects with these names must exist
        // when the scene loads.
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        playerCtrl = GameObject.Find("EventSystem").GetComponent<PlayerInputControl>();
        chatController = GameObject.Find("EventSystem").GetComponent<ChatSystem>();
        outlineManager = GameObject.Find("Main Camera").GetComponent<OutlineManager>();
        charManager = GameObject.Find("Char").GetComponent<CharacterManager>();
    }


    private void Start()
    {
        // The option and area-level tables come from components on this same object and must
        // already be filled when Start runs.
        optionListAll = gameObject.GetComponent<OptionsJsonToLists>().optionListAll;

        lvListAll = this.GetComponent<AreaLvJsonToList>().areaLvList;

        // A saved bedroom level of 0 is taken to mean no data has been loaded yet, so everything
        // is loaded from storage before the values are copied below.
        if (_gameplayData._curBedroomLv == 0)//判断是不是第一次运行
        {
            _gameplayData.LoadAllData();
        }

        curScore = _gameplayData._curScore;
        curJoyValue = _gameplayData._curJoy;
        curComfortValue = _gameplayData._curComfort;
        curSpriValue = _gameplayData._curSpirit;
        curTiredValue = _gameplayData._curTired;
        curHealthValue = _gameplayData._curHealth;
        curTimeLeft = _gameplayData._curTime;

        // Area records are built before the day starts so later item clicks can find their area.
        LoadAreaLvList();
        LoadGameScene();

    }


    private void LoadGameScene()
    {
        UIController.ChangeDayAnim(
            _gameplayData._curDay);

        charManager.ChangeCharFace(_gameplayData._curSpirit);
        // Passing true keeps the saved time left instead of resetting it to a full day.
        StartNewDay(true);
    }
    
    /// <summary>
    /// Keeps only the table row that matches each area's saved level. That row becomes the area's
    /// record, with its saved experience, and its prefab is spawned under the area's scene anchor;
    /// the prefab name is the area prefix plus the level, e.g. "Prefabs/RoomPre/living_3". A saved
    /// level with no matching row leaves that area without a record or a room.
    /// </summary>
    private void LoadAreaLvList()
    {
        foreach (var area in lvListAll)
        {
            if (area.areaId == 1)
            {                            
                if (area.areaLv == _gameplayData._curBedroomLv)
                {
                    if (_gameplayData._curBedroomLv > 5)
                    {
                        _gameplayData._curBedroomLv = 5;
                    }
                    AddAreaLvToList(area.areaId, area.areaLv,
                        _gameplayData._curBedExp,
                        area.areaLvUpExp, false);

                    //加载对应bedRoom
                    GameObject areaParent = GameObject.Find("bed");
                    string path = "bedroom_" + area.areaLv;
                    GameObject prefab = Resources.Load
                   ("Prefabs/RoomPre/" + path) as GameObject;
                    Instantiate(prefab, areaParent.transform);

                }
            }

            else if (area.areaId == 2)
            {
                // A level above 5 is written back as 5 before matching, so a saved 7 loads the
                // level-5 room.
                if (_gameplayData._curLivingLv > 5)
                {
                    _gameplayData._curLivingLv = 5;
                }
                if (area.areaLv == _gameplayData._curLivingLv)
                {
                    AddAreaLvToList(area.areaId, area.areaLv,
                        _gameplayData._curLivExp,
                        area.areaLvUpExp, false);

                    GameObject areaParent = GameObject.Find("tv");
                    string path = "living_" + area.areaLv;
                    GameObject prefab = Resources.Load
                   ("Prefabs/RoomPre/" + path) as GameObject;
                    Instantiate(prefab, areaParent.transform);
                }
            }
            else if (area.areaId == 3)
            {
                if (_gameplayData._curReadingLv > 5)
                {
                    _gameplayData._curReadingLv = 5;
                }
                if (area.areaLv == _gameplayData._curReadingLv)
                {
                    AddAreaLvToList(area.areaId, area.areaLv,
                        _gameplayData._curReadExp,
                        area.areaLvUpExp, false);

                    GameObject areaParent = GameObject.Find("computer");
                    string path = "reading_" + area.areaLv;
                    GameObject prefab = Resources.Load
                   ("Prefabs/RoomPre/" + path) as GameObject;
                    Instantiate(prefab, areaParent.transform);
                }
            }
            else if (area.areaId == 4)
            {
                if (_gameplayData._curKitchenLv > 5)
                {
                    _gameplayData._curKitchenLv = 5;
                }
                if (area.areaLv == _gameplayData._curKitchenLv)
                {
                    AddAreaLvToList(area.areaId, area.areaLv,
                        _gameplayData._curKitExp,
                        area.areaLvUpExp, false);

                    GameObject areaParent = GameObject.Find("kitchen");
                    string path = "kitchen_" + area.areaLv;
                    GameObject prefab = Resources.Load
                   ("Prefabs/RoomPre/" + path) as GameObject;
                    Instantiate(prefab, areaParent.transform);
                }
            }
            else if (area.areaId == 5)
            {
                if (_gameplayData._curExerciseLv > 5)
                {
                    _gameplayData._curExerciseLv = 5;
                }
                if (area.areaLv == _gameplayData._curExerciseLv)
                {
                    AddAreaLvToList(area.areaId, area.areaLv,
                       _gameplayData._curExerExp,
                       area.areaLvUpExp, false);

                    GameObject areaParent = GameObject.Find("physics");
                    string path = "exercise_" + area.areaLv;
                    GameObject prefab = Resources.Load
                   ("Prefabs/RoomPre/" + path) as GameObject;
                    Instantiate(prefab, areaParent.transform);
                }
            }
        }
    }


    /// <summary>
    /// Persists an area's level and experience through that area's setter; ids outside 1–5 are
    /// ignored.
    /// </summary>
    void SaveAreaLvs(int id, int lv, float exp)
    {
        switch (id)
        {
            case 1:
                _gameplayData._ChangeCurBedroomLv(lv, exp);
                break;
            case 2:
                _gameplayData._ChangeCurLivingLv(lv, exp);
                break;
            case 3:
                _gameplayData._ChangeCurReadingLv(lv, exp);
                break;
            case 4:
                _gameplayData._ChangeCurKitchenLv(lv, exp);
                break;
            case 5:
                _gameplayData._ChangeCurExercisLv(lv, exp);
                break;
        }

    }

    /// <summary>
    /// Appends a new record. With isLvUp set, the record also becomes curChoosingArea, so further
    /// experience lands on the new level.
    /// </summary>
    void AddAreaLvToList(int id, int lv,
        float curExp, float allExp,
        bool isLvUp)
    {
        CurAreaLvs newArea = new CurAreaLvs();
        newArea.curAreaId = id;
        newArea.curAreaLv = lv;
        newArea.curAreaExp = curExp;
        newArea.curAreaLvUpExpDmd = allExp;
        curAreaLvList.Add(newArea);

        if (isLvUp)
        {
            curChoosingArea = newArea;
        }

    }
    private void SpawnAreaAtBeginning(string itemName)
    {
        _roomItemSpawnAnim.DoSpawnRoomAnimation(itemName, choosingAreaParent);
    }

    /// <summary>
    /// Adds experience to the chosen area. If the requirement is reached below level 5, the area
    /// levels up, and SaveAreaLvs then reads the new record that AreaLevelUp made current, storing
    /// it with 0 experience. Otherwise the bar shows experience over requirement, e.g. 4 of 10
    /// gives 0.4. At level 5 with a full bar, neither branch saves or updates the display.
    /// </summary>
    public void AreaExpGain(float exp)
    {
        curChoosingArea.curAreaExp = curChoosingArea.curAreaExp + exp;
        if (curChoosingArea.curAreaExp >=
            curChoosingArea.curAreaLvUpExpDmd)
        {
            if (curChoosingArea.curAreaLv < 5)
            {
                AreaLevelUp();
                SaveAreaLvs(curChoosingArea.curAreaId, curChoosingArea.curAreaLv, 0);
            }
        }
        else
        {
            UIController.DisplayAreaLv(curItem.itemDisName, (curChoosingArea.curAreaExp / curChoosingArea.curAreaLvUpExpDmd));
            SaveAreaLvs(curChoosingArea.curAreaId, curChoosingArea.curAreaLv, curChoosingArea.curAreaExp);
        }
    }

    public void AreaCountGain()
    {
        // Adds one to the persisted use count of the chosen area; unknown ids change nothing.
        int count = 1;
        switch (curChoosingArea.curAreaId)
        {
            case 1:
                _gameplayData._ChangeCurBedroomCount(count);
                break;
            case 2:
                _gameplayData._ChangeCurLivingCount(count);
                break;
            case 3:
                _gameplayData._ChangeCurReadingCount(count);
                break;
            case 4:
                _gameplayData._ChangeCurKitchenCount(count);
                break;
            case 5:
                _gameplayData._ChangeCurExercisCount(count);
                break;
        }
    }


    /// <summary>
    /// Looks for the table row one level above the chosen area; area 2 at level 3 needs row (2, 4).
    /// When found, the old record is removed, a fresh one with 0 experience becomes current and the
    /// room is swapped; without such a row nothing changes. The menu is rebuilt either way, because
    /// an item's options depend on its area's level.
    /// </summary>
    public void AreaLevelUp()
    {
        foreach (var area in lvListAll)
        {
            if (area.areaId == curChoosingArea.curAreaId)
            {
                if (area.areaLv == curChoosingArea.curAreaLv + 1)
                {
                    curAreaLvList.Remove(curChoosingArea);
                    AddAreaLvToList(area.areaId, area.areaLv,
                    0,
                    area.areaLvUpExp, true);
                    print("level up!");
                    LevelingUp(area.roomPreName);
                    break;
                }
            }
        }

        GetItemOptions(curItem.itemName);

    }

    /// <summary>
    /// Swaps the room under choosingAreaParent and outlines the parent's last child. The collection
    /// popup comes one second later through Invoke, which calls ShowRoomCollItem by name.
    /// </summary>
    private void LevelingUp(string newRoom)
    {
        _roomItemSpawnAnim.DoDestoryRoomAnimation(choosingAreaParent);
        _roomItemSpawnAnim.DoSpawnRoomAnimation(newRoom, choosingAreaParent);
        outlineManager.CurRoomLvUp(choosingAreaParent.GetChild(choosingAreaParent.childCount - 1));
        Invoke("ShowRoomCollItem", 1);
    }

    private void ShowRoomCollItem()
    {
        UIController.ShowRoomCollItem();
    }

    /// <summary>
    /// Rebuilds the day's item list by spirit tier from the full item table.
    /// </summary>
    public void StartNewDay(bool isLoading)
    {
        itemListOfCurDay.Clear();
        List<ItemToOpt> itemListBefore = this.GetComponent<ItemJsonToList>().itemToOptListAll;
        foreach (var item in itemListBefore)
        {
            if (item.spiritDem == curSpriValue)
            {
                itemListOfCurDay.Add(item);
            }
        }
        // Only a fresh day unlocks the input that ChangeTimeLeft locked and resets time to 16;
        // when loading a save, the stored time is kept.
        if (!isLoading)
        {
            playerCtrl.isPlayingAnim = false;
            curTimeLeft = 16;
            _gameplayData._ChangeCurTime(curTimeLeft);
        }
        // The track index is tier minus one, so tier 1 plays track 0.
        GameObject.Find("Main Camera").GetComponent<MusicSwitchLogic>()
            .ChangeMusic(curSpriValue - 1);
        chatController.GetIdleListOfCurSprit(curSpriValue);
        chatController.GetRandomIdleMsg();
    }


    /// <summary>
    /// Among the items named chosenName, the first whose itemLv equals its area's current level
    /// becomes curItem. Each candidate also sets curChoosingArea to its own area's record. If none
    /// matches, curItem keeps its previous value.
    /// </summary>
    public void GetItemOptions(string chosenName)
    {
        List<ItemToOpt> itemCurList = new List<ItemToOpt>();
        foreach (var item in itemListOfCurDay)
        {
            if (item.itemName == chosenName)
            {
                itemCurList.Add(item);

                curChoosingArea =
                    curAreaLvList.Find(area => area.curAreaId == item.areaId);
                if (item.itemLv == curChoosingArea.curAreaLv)
                {
                    curItem = item;
                    break;
                }

            }

        }


        // An item has six option slots, and an id of 0 marks an empty slot that is skipped; ids 4,
        // 7, 0, 0, 0, 0 show two options.
        int[] optIdList = { curItem.optionId1, curItem.optionId2, curItem.optionId3,
        curItem.optionId4, curItem.optionId5, curItem.optionId6};
        List<OptionAttri> option = new List<OptionAttri>();


        foreach (int optId in optIdList)
        {
            if (optId != 0)
            {
                OptionAttri optAttri = optionListAll
                        .Find(opt => opt.optionId == optId);
                option.Add(optAttri);
            }

        }



        UIController.ClearCurOptMenu();
        UIController.DisplayItemOptions(option);

        UIController.DisplayAreaLv(curItem.itemDisName,
                    curChoosingArea.curAreaExp / curChoosingArea.curAreaLvUpExpDmd);



    }


    /// <summary>
    /// Remembers which room anchor a level-up swap acts on, and hands it to the outline manager,
    /// which toggles its highlight.
    /// </summary>
    public void SetCurAreaParent(Transform par)
    {
        choosingAreaParent = par;
        outlineManager.ChoosingRoom(par);
    }


    /// <summary>
    /// On or after the last configured day, the ending plays and no stats change. Otherwise the
    /// day's attributes are settled first, because StartNewDay filters items by the new spirit
    /// tier; the incremented day is stored only after the new day has started.
    /// </summary>
    public void ChangeDay()
    {
        int daytemp = _gameplayData._curDay;
        if (daytemp >= enddays)//end
        {
            UIController.PlayEnding();
        }
        else
        {
            daytemp++;

            print("enddays++" + daytemp);
            CulculateEndDayAttri();
            UIController.ChangeDayAnim(
            daytemp);


            StartNewDay(false);
            _gameplayData._ChangeCurDay(daytemp);
            playerCtrl.isShowRoomName = false;
            outlineManager.CancelOutline(false);

            charManager.ChangeCharFace(_gameplayData._curSpirit);
        }

    }

    /// <summary>
    /// Subtracts an option's time cost and stores what is left. At 0.1 or below the day is over:
    /// input is locked, time is set to zero, menus and outlines are cleared, and ChangeDay runs one
    /// second later by name. For example, 16 minus costs of 6, 6 and 4 leaves 0 and ends the day.
    /// </summary>
    public void ChangeTimeLeft(float time)
    {
        curTimeLeft = curTimeLeft - time;
        _gameplayData._ChangeCurTime(curTimeLeft);
        if (curTimeLeft <= 0.1f)
        {
            playerCtrl.isPlayingAnim = true;
            curTimeLeft = 0;
            UIController.ClearCurOptMenu();
            outlineManager.CancelOutline(false);
            Invoke("ChangeDay", 1);
        }
    }

    /// <summary>
    /// The base score is pressureScore times timeCost, scaled by the share of the option's
    /// attribute changes that can actually happen within 0–100. For each attribute, the usable part
    /// is the room left to 100 when the sum passes 100, the current value when it falls below 0,
    /// and the full change otherwise. Example: base 2 × 3 = 6; tiredness 90 with +20 uses 10, joy
    /// 50 with −10 uses 10, the others are 0; the ratio is 20/30 and the gain is 4.
    /// </summary>
    public void ChangeScore(OptionAttri curOption)
    {
        float tempScore = curOption.pressureScore * curOption.timeCost;

        float tiredValue = curTiredValue + curOption.tiredChg > 100 ?
              100 - curTiredValue : curTiredValue + curOption.tiredChg < 0 ?
              curTiredValue : Math.Abs(curOption.tiredChg);

        float joyValue = curJoyValue + curOption.joyChg > 100 ?
            100 - curJoyValue : curJoyValue + curOption.joyChg < 0 ?
            curJoyValue : Math.Abs(curOption.joyChg);

        float comfortValue = curComfortValue + curOption.comfortChg > 100 ?
            100 - curComfortValue : curComfortValue + curOption.comfortChg < 0 ?
            curComfortValue : Math.Abs(curOption.comfortChg);

        float healthValue = curHealthValue + curOption.healthChg > 100 ?
            100 - curHealthValue : curHealthValue + curOption.healthChg < 0 ?
            curHealthValue : Math.Abs(curOption.healthChg);

        float tempvalue = (tiredValue + joyValue + comfortValue + healthValue) /
            (Math.Abs(curOption.tiredChg) + Math.Abs(curOption.joyChg) +
            Math.Abs(curOption.comfortChg) + Math.Abs(curOption.healthChg));
        float changedScore = tempScore * tempvalue;

        _gameplayData._ChangeCurScore(changedScore);

    }


    /// <summary>
    /// The sum is health + comfort + joy − tiredness. With attributes in 0–100 it lies between −100
    /// and 300, so one tier always applies. Tiers split at −20, 60, 140 and 220, and each tier also
    /// drains joy and comfort, more at higher tiers. Example: 80 + 60 + 50 − 40 = 150 gives tier 4
    /// and −20 to both.
    /// </summary>
    private void CulculateEndDayAttri()
    {
        float curSpriValueSum = curHealthValue + curComfortValue +
                                 curJoyValue - curTiredValue;
        if (curSpriValueSum < -20)
        {
            curSpriValue = 1;
            ChangeJoyValue(-5);
            ChangeComfortValue(-5);
        }
        else if (curSpriValueSum < 60)
        {
            curSpriValue = 2;
            ChangeJoyValue(-10);
            ChangeComfortValue(-10);
        }
        else if (curSpriValueSum < 140)
        {
            curSpriValue = 3;
            ChangeJoyValue(-15);
            ChangeComfortValue(-15);
        }
        else if (curSpriValueSum < 220)
        {
            curSpriValue = 4;
            ChangeJoyValue(-20);
            ChangeComfortValue(-20);
        }
        else if (curSpriValueSum <= 300)
        {
            curSpriValue = 5;
            ChangeJoyValue(-30);
            ChangeComfortValue(-30);
        }

        print("cursp" + curSpriValue);
        _gameplayData._CountCurSpirit(curSpriValue);

        // Tiredness is settled after the tier is chosen, so the tier uses the day's final
        // tiredness.
        CalculateEndDayTired();
    }


    /// <summary>
    /// Moves tiredness a tenth of the way toward 50: 80 becomes 77 and 20 becomes 23.
    /// </summary>
    private void CalculateEndDayTired()
    {
        if (curTiredValue >= 50)
        {
            float dealtireValue = (curTiredValue - 50) * 0.1f;
            ChangeTiredValue(-dealtireValue);
        }
        else
        {
            float dealtireValue = (50 - curTiredValue) * 0.1f;
            ChangeTiredValue(dealtireValue);
        }
    }


    //连续选择同一个选择的检测
    public void CountOptRepeatTimes(int id)
    {
        // The same id as last time counts as a repeat. From the second repeat on (the third pick
        // in a row), the unhappy mark shows for 1.5 seconds and health drops by the repeat count,
        // so picks three and four cost 2 and 3. A different id resets the streak and hides the
        // mark.
        if (id == lastOptId)
        {
            repeatTime++;
            if (repeatTime >= 2)
            {
                print("连续选了3次以上，should - health");
                GameObject charObj = GameObject.Find("Char");
                GameObject unhappyMark = charObj.transform
                    .Find("look/nohappy").gameObject;
                unhappyMark.SetActive(true);
                Invoke("hideUnhappy", 1.5f);
                ChangeHealthValue(-1 * repeatTime);
                UIController.RefreshAttValue();
            }
            
        }
        else
        {
            lastOptId = id;
            repeatTime = 0;
            GameObject charObj = GameObject.Find("Char");
            GameObject unhappyMark = charObj.transform
                .Find("look/nohappy").gameObject;
            unhappyMark.SetActive(false);
        }
    }

    /// <summary>
    /// Called by name from Invoke to hide the mark again.
    /// </summary>
    private void hideUnhappy()
    {
        GameObject charObj = GameObject.Find("Char");
        GameObject unhappyMark = charObj.transform
            .Find("look/nohappy").gameObject;
        unhappyMark.SetActive(false);
    }


    /// <summary>
    /// Each setter adds the delta, clamps the result to 0–100 and persists it; joy 95 plus 10 is
    /// stored as 100.
    /// </summary>
    public void ChangeJoyValue(float joy)
    {
        curJoyValue = curJoyValue + joy;
        if (curJoyValue > 100)
        {
            curJoyValue = 100;
        }
        else if (curJoyValue < 0)
        {
            curJoyValue = 0;
        }
        _gameplayData._ChangeCurJoy(curJoyValue);
    }

    public void ChangeComfortValue(float comf)
    {
        curComfortValue = curComfortValue + comf;
        if (curComfortValue > 100)
        {
            curComfortValue = 100;
        }
        else if (curComfortValue < 0)
        {
            curComfortValue = 0;
        }
        _gameplayData._ChangeCurComfort(curComfortValue);
    }

    public void ChangeTiredValue(float tir)
    {
        curTiredValue = curTiredValue + tir;
        if (curTiredValue > 100)
        {
            curTiredValue = 100;
        }
        else if (curTiredValue < 0)
        {
            curTiredValue = 0;
        }
        _gameplayData._ChangeCurTired(curTiredValue);
    }

    public void ChangeHealthValue(float health)
    {
        curHealthValue = curHealthValue + health;
        if (curHealthValue > 100)
        {
            curHealthValue = 100;
        }
        else if (curHealthValue < 0)
        {
            curHealthValue = 0;
        }
        _gameplayData._ChangeCurHealth(curHealthValue);
    }

}
