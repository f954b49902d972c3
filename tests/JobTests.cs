/*
 * Each test drives the game the way a player would, through host commands in Do, then checks scene
 * objects, PlayerPrefs and the static _gameplayData. A round is staged in one of two ways: save
 * data is written before EnterMainScene reads it, or Stats and _gameplayData are called directly
 * once MainScene runs. The touch points 270 1400 and 810 1400 are the bedroom and the living room
 * throughout.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, where no other test covers it already.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Playable options of the touched room sit under optionbg, and locked ones under objects named
    /// disableOption.
    /// </summary>
    const string Options = "MainCanvas/bottom/options";

    [Fact]
    public void TheOpeningDialogueShowsItsBubblesTitleAndStartButton()
    {
        Program.Start();
        Do("wait 1");
        Assert.Equal(1f, Get<CanvasGroup>("GameStart/chatPanel/bubble1").alpha);
        Assert.Equal(0f, Get<CanvasGroup>("GameStart/chatPanel/bubble2").alpha);
        // Each tap shows the next bubble. After three taps the fourth bubble is up, but the home
        // image is still transparent and the start button refuses a click.
        Do("up", "up", "up", "wait 1");
        Assert.Equal(1f, Get<CanvasGroup>("GameStart/chatPanel/bubble4").alpha);
        Assert.Equal(0f, Get<Image>("GameStart/goHome").color.a);
        Assert.Contains("can't be tapped", Program.Run("click GameStart/startbtn"));

        // A fourth tap starts the button's appearance. It becomes tappable between 0.5 and 1.5
        // seconds later, which is why PassStartScene waits 1.5 before clicking.
        Do("up", "wait 0.5");
        Assert.False(Get<Button>("GameStart/startbtn").enabled);
        Do("wait 1");
        Assert.True(Get<Button>("GameStart/startbtn").enabled);
        Assert.Equal(1f, Get<Image>("GameStart/goHome").color.a);

        // The chat panel fades over about a second. Then MainScene replaces GameStart and IsGaming
        // becomes 1.
        Do("click GameStart/startbtn", "wait 0.5");
        Assert.InRange(Get<CanvasGroup>("GameStart/chatPanel").alpha, 0.01f, 0.99f);
        Do("wait 1");
        Assert.Null(Scenes.Find("GameStart"));
        Assert.NotNull(Scenes.Find("GlobalController"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGaming"));
    }

    [Fact]
    public void TheMainSceneShowsTheSavedRound()
    {
        // Week-3 save data with reading level 3, collectible 5 placed and mood 4, written before
        // the launch reads it.
        SavedRound(3);
        _gameplayData._ChangeCurReadingLv(3, 1);
        _gameplayData.SaveEquieColl(5);
        _gameplayData._CountCurSpirit(4);
        EnterMainScene();
        Assert.NotNull(Scenes.Find("RoomContainer/computer/reading_3"));
        Assert.NotNull(Scenes.Find("RoomContainer/bed/bedroom_1"));
        Assert.Equal("第3周", Shown("MainCanvas/topBar/date"));
        // Mood 4 gives face frame 3 and music3. With mood 3 the next-week test gets frame 2 and
        // music2, so both numbers are the mood minus one.
        Assert.Equal(3, Get<Anima2D.SpriteMeshAnimation>("Char/face").frame);
        Assert.Equal("UI/head/4", Get<Image>("MainCanvas/topBar/head").sprite.name);
        Assert.Equal("music3", Get<AudioSource>("Main Camera").clip.name);
        Assert.True(Get<SpriteRenderer>("RoomContainer/coll_5").enabled);
        Assert.False(Get<SpriteRenderer>("RoomContainer/coll_4").enabled);
        Assert.False(Active("MainCanvas/enterPanel"));
        Assert.All(Stats.itemListOfCurDay, item => Assert.Equal(4, item.spiritDem));
    }

    [Fact]
    public void TouchingARoomOutlinesItAndShowsItsOptionsButNotThroughTheUI()
    {
        EnterMainScene();
        Do("click MainCanvas/collBtn");
        // While the collection panel is open, a touch held for three frames selects no room and
        // spawns exactly one hitEffect.
        for (int frame = 0; frame < 3; frame++) { Input.SetTouch(new Vector2(270, 1400)); Engine.Frame(); }
        Assert.Equal(0, Scenes.Find(Options).transform.childCount);
        Assert.Single(Engine.Roots, go => go.name == "hitEffect");
        Do("click AchievementController/panel/close", "touch 270 1400");
        Assert.NotNull(Scenes.Find("hitEffect"));
        // Outline colour 1 marks the selected room and 0 an unselected one, as the later move to
        // the living room shows.
        Assert.Equal(1, Get<cakeslice.Outline>("RoomContainer/bed/bedroom_1/items").color);
        // A fresh bedroom offers two playable options and four locked ones with gray icons.
        Assert.Equal(new[] { "optionbg", "optionbg", "disableOption", "disableOption", "disableOption", "disableOption" },
            Enumerable.Range(0, 6).Select(i => Scenes.Find(Options).transform.GetChild(i).name));
        Assert.Equal("UI/options/gray/option_1301_icon", Get<Image>(Options + "/disableOption/option1301").sprite.name);
        Assert.Equal("卧室", Shown("MainCanvas/bottom/area/name"));
        Assert.True(Active("MainCanvas/roomName"));
        Assert.Equal("sound0", Get<AudioSource>("SoundManager").lastOneShot.name);
        Do("wait 2");
        Assert.Null(Scenes.Find("hitEffect"));
        Do("touch 810 1400");
        Assert.Equal(0, Get<cakeslice.Outline>("RoomContainer/bed/bedroom_1/items").color);
        Assert.Equal(1, Get<cakeslice.Outline>("RoomContainer/tv/living_1/items").color);
        Assert.Equal("客厅", Shown("MainCanvas/bottom/area/name"));
    }

    [Fact]
    public void SelectingAnOptionShowsWhatItDoesAndUnselectsTheOthers()
    {
        EnterMainScene();
        Do("touch 270 1400", "click " + Options + "/optionbg/option1001");
        Assert.Equal("午睡", Shown("MainCanvas/bottom/optionTitle"));
        Assert.Equal("在卧室午睡，花上一点时间。", Shown("MainCanvas/bottom/optionText"));
        Assert.Equal(new[] { true, false, true, false, true, false, false, true },
            new[] { "healthUp", "healthDn", "comfortUp", "comfortDn", "tiredDn", "tiredUp", "joyDn", "joyUp" }.Select(h => Active("MainCanvas/bottom/hints/" + h)));
        // The cost bar is 100 wide for the nap's two hours. The next test's time bar is 700 wide
        // for 14 hours, so both scale at 50 per hour.
        Assert.Equal(100f, ((RectTransform)Scenes.Find("MainCanvas/topBar/time/cost").transform).sizeDelta.x);
        Assert.NotNull(Scenes.Find(Options + "/optionbg/optionPlaybtn"));
        Assert.Equal("sound1", Get<AudioSource>("SoundManager").lastOneShot.name);

        // Switching the selection away and back spends no time: _curTime stays at 16 until an
        // option is played.
        Do("click " + Options + "/optionbg/option1101", "click " + Options + "/optionbg/option1001");
        Assert.Equal(16f, _gameplayData._curTime);
        Assert.Equal("午睡", Shown("MainCanvas/bottom/optionTitle"));
    }

    [Fact]
    public void PlayingAnOptionChangesTheStatsAndTheThirdRepeatCostsHealth()
    {
        EnterMainScene();
        Play(0, 1001);
        // One nap from a fresh round gives tiredness 80, joy 5, comfort 10, health 5, time 16 − 2
        // = 14 and score 2.
        Assert.Equal(new[] { 80f, 5f, 10f, 5f, 14f, 2f }, new[] { _gameplayData._curTired, _gameplayData._curJoy,
            _gameplayData._curComfort, _gameplayData._curHealth, _gameplayData._curTime, _gameplayData._curScore });
        Assert.Equal(new Vector3(270, 1400, -6), Scenes.Find("Char").transform.localPosition);
        Assert.Equal(1, Get<Animator>("Char").parameters["TrigAnimId"]);
        Assert.Equal(1f, PlayerPrefs.GetFloat("CurBedExp"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurBedroomCount"));
        Do("wait 1");
        Assert.Equal(700f, ((RectTransform)Scenes.Find("MainCanvas/topBar/time").transform).sizeDelta.x);
        // Tiredness 80 gives a width of about 240, that is 3 per point.
        Assert.Equal(240f, ((RectTransform)Scenes.Find("MainCanvas/topBar/tire").transform).sizeDelta.x, 1);

        Play(0, 1001);
        Assert.False(Active("Char/look/nohappy"));
        // The third nap in a row shows the unhappy look and leaves health at 13, short of the 15
        // that three gains of 5 would give. The look clears within 1.5 seconds.
        Play(0, 1001);
        Assert.True(Active("Char/look/nohappy"));
        Assert.Equal(13f, _gameplayData._curHealth);
        Do("wait 1.5");
        Assert.False(Active("Char/look/nohappy"));
    }

    [Fact]
    public void WhenTheTimeRunsOutTheNextWeekFollowsFromTheStats()
    {
        EnterMainScene();
        Stats.ChangeJoyValue(50);
        Stats.ChangeComfortValue(50);
        Stats.ChangeHealthValue(50);
        Stats.ChangeTiredValue(-20);
        Do("call GlobalController MainStatsCulculate.ChangeTimeLeft 16", "wait 3");
        Assert.Equal(1, _gameplayData._curDay);
        Assert.Equal(3, _gameplayData._curSpirit);
        Assert.Equal(new[] { 35f, 35f, 77f, 16f }, new[] { _gameplayData._curJoy, _gameplayData._curComfort, _gameplayData._curTired, _gameplayData._curTime });
        Assert.Equal("第1周", Shown("MainCanvas/topBar/date"));
        Assert.Equal("music2", Get<AudioSource>("Main Camera").clip.name);
        Assert.Equal(2, Get<Anima2D.SpriteMeshAnimation>("Char/face").frame);
        Assert.Equal("UI/head/3", Get<Image>("MainCanvas/topBar/head").sprite.name);
        Assert.All(Stats.itemListOfCurDay, item => Assert.Equal(3, item.spiritDem));
    }

    [Fact]
    public void ACollectibleIsAnnouncedAndPlacedWhenTheRoomLevelsAllow()
    {
        EnterMainScene();
        // The reading room's option3001 unlocks the bookmark. It is announced without a not-now
        // button, placed at once as coll_12 and flagged new on the collection button.
        Play(2, 3001);
        Assert.True(Active("MainCanvas/dialogBox"));
        Assert.Contains("书签", Shown("MainCanvas/dialogBox/content"));
        Assert.False(Active("MainCanvas/dialogBox/notnow"));
        Assert.True(Get<SpriteRenderer>("RoomContainer/coll_12").enabled);
        Assert.Equal("999", _gameplayData._collectArray[12]);
        Assert.Equal("1", _gameplayData._collectEquieArray[12]);
        Assert.True(Active("MainCanvas/collBtn/new"));
        Do("wait 2");
        Assert.False(Active("MainCanvas/dialogBox"));

        // The lucky cat that follows the nap is offered with a not-now button and is left
        // unplaced.
        Play(0, 1001);
        Assert.Contains("幸运猫", Shown("MainCanvas/dialogBox/content"));
        Assert.True(Active("MainCanvas/dialogBox/notnow"));
        Assert.False(Get<SpriteRenderer>("RoomContainer/coll_30").enabled);
    }

    [Fact]
    public void TheCollectionPagesShowsHintsAndPlacesOrUnplaces()
    {
        const string P = "AchievementController/panel/CollectionGamePnl/";
        EnterMainScene();
        // One nap unlocks collectible 0 but not 1, so item 1 shows a masked title, its hint and no
        // image chooser.
        Play(0, 1001);
        Do("click MainCanvas/collBtn", "click " + P + "content/collitem1");
        Assert.Equal("?????", Shown(P + "collborad/colltitle"));
        Assert.Equal("解锁提示: 在卧室多整理床铺", Shown(P + "collborad/colldes"));
        Assert.False(Active(P + "collImageChooseBg"));

        // The unlocked item starts placed and loses its new marker once opened. Each click of
        // equieBtn toggles coll_0 and the first field of collectEquieArray.
        Do("click " + P + "content/collitem0");
        Assert.Equal("小闹钟", Shown(P + "collborad/colltitle"));
        Assert.True(Active(P + "collImageChooseBg"));
        Assert.Null(Scenes.Find(P + "content/collitem0/collImageNew"));
        Assert.Equal("1000", _gameplayData._collectArray[0]);
        Assert.Equal("取消摆放", Shown(P + "equieBtn/Text"));
        Do("click " + P + "equieBtn");
        Assert.False(Get<SpriteRenderer>("RoomContainer/coll_0").enabled);
        Assert.StartsWith("0,", PlayerPrefs.GetString("collectEquieArray"));
        Do("click " + P + "equieBtn");
        Assert.True(Get<SpriteRenderer>("RoomContainer/coll_0").enabled);
        Assert.StartsWith("1,", PlayerPrefs.GetString("collectEquieArray"));
        Do("click " + P + "content/collitem1");
        Assert.False(Active(P + "equieBtn"));

        // Thirty-six collectibles at nine per page make four pages. The last page holds collitem27
        // to collitem35 and has no next button.
        Do("click " + P + "next_end", "click " + P + "next_end", "click " + P + "next_end");
        Assert.Equal("4/4", Shown(P + "pagenum"));
        Assert.False(Active(P + "next_end"));
        Assert.Equal(Enumerable.Range(27, 9).Select(i => "collitem" + i),
            Enumerable.Range(0, 9).Select(i => Scenes.Find(P + "content").transform.GetChild(i).name));
        Do("click " + P + "prve_end");
        Assert.Equal("3/4", Shown(P + "pagenum"));
        Assert.NotNull(Scenes.Find(P + "content/collitem18"));
    }

    [Fact]
    public void TheAlbumPagesOpensAnEndingLargeAndDropsIt()
    {
        const string P = "AchievementController/panel/";
        // Six saved endings at four per page fill two album pages.
        PlayerPrefs.SetString("endArray", "00061116 01071217 02081318 03091419 04101520 05111621");
        EnterMainScene();
        Do("click MainCanvas/collBtn", "click " + P + "showEnding");
        Assert.Equal("1/2", Shown(P + "endingGamePnl/pagenum"));
        Assert.Equal(4, Scenes.Find(P + "endingGamePnl/content").transform.childCount);
        Do("click " + P + "endingGamePnl/next_end");
        Assert.Equal("闪亮的日子", Shown(P + "endingGamePnl/content/endbg4/endtext"));
        Do("click " + P + "endingGamePnl/prve_end", "click " + P + "endingGamePnl/content/endbg1");
        Assert.Equal("将就的日子", Shown(P + "BigEndPnl/name"));
        Assert.Equal("UI/EndImage/07", Get<Image>(P + "BigEndPnl/end2").sprite.name);
        // Dropping the sixth ending removes the last code from endArray. The five left fill a
        // first page of four, which has no previous button.
        Do("click " + P + "endingGamePnl/next_end", "click " + P + "endingGamePnl/content/endbg5", "click " + P + "BigEndPnl/drop");
        Assert.Equal("00061116 01071217 02081318 03091419 04101520", PlayerPrefs.GetString("endArray"));
        Assert.Equal(4, Scenes.Find(P + "endingGamePnl/content").transform.childCount);
        Assert.False(Active(P + "endingGamePnl/prve_end"));
    }

    [Fact]
    public void ADefaultOverwritesAKeyOfAnyType()
    {
        // Each SetDefault call replaces the key whatever type it held. After the string default,
        // GetInt yields 0, and the final float survives a save and relaunch.
        PlayerPrefs.SetInt("CurScore", 7);
        _setDataToDefault.SetDefaultStringData("CurScore", "x");
        Assert.Equal("x", PlayerPrefs.GetString("CurScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurScore"));
        _setDataToDefault.SetDefaultBoolData("CurScore", true);
        Assert.Equal(1, PlayerPrefs.GetInt("CurScore"));
        _setDataToDefault.SetDefaultFloatData("CurScore", 2.5f);
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("CurScore"));
        Relaunch();
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("CurScore"));
    }
}
