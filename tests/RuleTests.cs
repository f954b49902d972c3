/*
 * Each test sets stats directly through Stats or _gameplayData and then triggers the rule under
 * test once, so each expected number can be traced by hand. Tiredness is written as tired − 100:
 * the change methods add to the current value, and these tests take a fresh round to start at 100.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// The base score is pressureScore × timeCost = 6, weighted by the share of tiredChg that fits
    /// within 0–100. From 95, only 5 of the 10 fits, giving 3. From 5, a change of −10 has only 5
    /// of room, also giving 3.
    /// </summary>
    [Theory]
    [InlineData(50, 10, 6)]   // the whole change fits
    [InlineData(95, 10, 3)]   // only the room up to 100 counts
    [InlineData(5, -10, 3)]   // only what is left above 0 counts
    public void TheScoreIsWeightedByHowMuchOfTheChangeFits(float tired, float change, float score)
    {
        EnterMainScene();
        Stats.ChangeTiredValue(tired - 100);
        Stats.ChangeScore(new OptionAttri { pressureScore = 2, timeCost = 3, tiredChg = change });
        Assert.Equal(score, _gameplayData._curScore);
    }

    /// <summary>
    /// The sum is health + comfort + joy − tired. A sum of −21 gives mood 1, −20 gives 2, 60 gives
    /// 3, 140 gives 4, and 220 or 300 give 5. Joy and comfort fall by 5 per mood up to mood 4, and
    /// by 30 at mood 5.
    /// </summary>
    [Theory]
    [InlineData(0, 15, 14, 50, 1, 5)]        // sum -21
    [InlineData(0, 15, 15, 50, 2, 10)]       // sum -20
    [InlineData(0, 55, 55, 50, 3, 15)]       // sum 60
    [InlineData(40, 75, 75, 50, 4, 20)]      // sum 140
    [InlineData(100, 85, 85, 50, 5, 30)]     // sum 220
    [InlineData(100, 100, 100, 0, 5, 30)]    // sum 300
    public void TheWeeksMoodFollowsTheStatsAndLowersJoyAndComfort(float health, float comfort, float joy, float tired, int mood, float fall)
    {
        EnterMainScene();
        Stats.ChangeHealthValue(health);
        Stats.ChangeComfortValue(comfort);
        Stats.ChangeJoyValue(joy);
        Stats.ChangeTiredValue(tired - 100);
        Stats.ChangeDay();
        Assert.Equal(mood, Stats.curSpriValue);
        // The week's mood is also counted in _curSpiritArray at index mood − 1.
        Assert.Equal(1, _gameplayData._curSpiritArray[mood - 1]);
        Assert.Equal(joy - fall, _gameplayData._curJoy);
        Assert.Equal(comfort - fall, _gameplayData._curComfort);
    }

    /// <summary>
    /// For example, 80 − (80 − 50)/10 = 77 and 20 + (50 − 20)/10 = 23.
    /// </summary>
    [Theory]
    [InlineData(80, 77)]
    [InlineData(20, 23)]
    public void TirednessMovesATenthOfTheWayTowardFiftyEachWeek(float tired, float after)
    {
        EnterMainScene();
        Stats.ChangeTiredValue(tired - 100);
        Stats.ChangeDay();
        Assert.Equal(after, _gameplayData._curTired, 3);
    }

    [Fact]
    public void StatsStayWithinZeroAndAHundred()
    {
        EnterMainScene();
        // Steps of 150 in either direction stop at the bound, for every stat.
        Stats.ChangeJoyValue(150);
        Stats.ChangeComfortValue(150);
        Stats.ChangeHealthValue(150);
        Stats.ChangeTiredValue(-150);
        Assert.Equal(new[] { 100f, 100f, 100f, 0f }, new[] { _gameplayData._curJoy, _gameplayData._curComfort, _gameplayData._curHealth, _gameplayData._curTired });
        Stats.ChangeJoyValue(-150);
        Stats.ChangeComfortValue(-150);
        Stats.ChangeHealthValue(-150);
        Stats.ChangeTiredValue(150);
        Assert.Equal(new[] { 0f, 0f, 0f, 100f }, new[] { _gameplayData._curJoy, _gameplayData._curComfort, _gameplayData._curHealth, _gameplayData._curTired });
    }

    [Fact]
    public void ARoomAtLevelFiveLevelsNoFurther()
    {
        // Bedroom level 5 with exp 3: a gain of 100 neither raises the level nor changes the saved
        // exp.
        SavedRound(1);
        _gameplayData._ChangeCurBedroomLv(5, 3);
        EnterMainScene();
        Do("touch 270 1400");
        Stats.AreaExpGain(100);
        Do("wait 1");
        Assert.Equal(5, PlayerPrefs.GetInt("CurBedroomLv"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("CurBedExp"));
        Assert.NotNull(Scenes.Find("RoomContainer/bed/bedroom_5"));
    }

    [Fact]
    public void CollectiblesAreKeptAsTwoCommaLists()
    {
        // SaveEquieColl toggles an entry, and any value other than "1", such as x, turns into "1".
        // So 0,1,x becomes 1,0,1.
        PlayerPrefs.SetString("collectArray", "1,2,3");
        PlayerPrefs.SetString("collectEquieArray", "0,1,x");
        _gameplayData.InitCollData(false);
        Assert.Equal(new[] { "1", "2", "3" }, _gameplayData._collectArray);
        // Entry 1 goes from 2 to 4, and the list is saved at once.
        _gameplayData.addCollNum(1, 2);
        Assert.Equal("1,4,3", PlayerPrefs.GetString("collectArray"));
        _gameplayData.SaveEquieColl(0);
        _gameplayData.SaveEquieColl(1);
        _gameplayData.SaveEquieColl(2);
        Assert.Equal("1,0,1", PlayerPrefs.GetString("collectEquieArray"));

        // A reset gives 36 unplaced entries, and an empty saved list also yields 36.
        _gameplayData.InitCollData(true);
        Assert.Equal(36, _gameplayData._collectArray.Length);
        Assert.Equal(string.Join(",", Enumerable.Repeat("0", 36)), PlayerPrefs.GetString("collectEquieArray"));
        PlayerPrefs.SetString("collectArray", "");
        _gameplayData.InitCollData(false);
        Assert.Equal(36, _gameplayData._collectEquieArray.Length);
    }

    [Fact]
    public void RoomLevelsAreClampedAtFiveAndMoodsCounted()
    {
        _gameplayData._ChangeCurKitchenLv(6, 2);
        Assert.Equal(5, PlayerPrefs.GetInt("CurKitchenLv"));
        _gameplayData._ChangeCurKitchenLv(4, 2);
        Assert.Equal(4, _gameplayData._curKitchenLv);
        _gameplayData._curSpiritArray = new int[5];
        // Each call adds one to the mood's slot and saves that mood as CurSpirit.
        _gameplayData._CountCurSpirit(3);
        _gameplayData._CountCurSpirit(3);
        Assert.Equal(new[] { 0, 0, 2, 0, 0 }, _gameplayData._curSpiritArray);
        Assert.Equal(3, PlayerPrefs.GetInt("CurSpirit"));
    }

    /// <summary>
    /// Each row gives the previous ending, the visit counts per room, the score, the index of the
    /// main mood, then tired, comfort, joy and health. The result is four two-digit page numbers.
    /// Some neighbouring rows differ by one in a single input, such as a score of 199 against 200,
    /// or 79 against 80.
    /// </summary>
    [Theory]
    [InlineData(0, "0,0,0,0,0", 0, 0, 21, 0, 0, 0, "00061116")]
    [InlineData(16, "3,3,1,0,0", 199, 0, 20, 0, 0, 0, "01061121")]
    [InlineData(20, "0,1,2,2,0", 200, 1, 0, 79, 0, 0, "05081217")]
    [InlineData(21, "0,0,0,0,5", 300, 1, 0, 80, 0, 0, "01101322")]
    [InlineData(25, "0,0,0,1,0", 400, 2, 0, 0, 79, 0, "05091418")]
    [InlineData(18, "0,0,0,0,0", 500, 2, 0, 0, 80, 0, "03061523")]
    [InlineData(0, "0,0,0,0,0", 0, 3, 0, 0, 0, 79, "00061119")]
    [InlineData(0, "0,0,0,0,0", 0, 3, 0, 0, 0, 80, "00061124")]
    [InlineData(0, "0,0,0,0,0", 0, 4, 0, 0, 93, 0, "00061120")]
    [InlineData(0, "0,0,0,0,0", 0, 4, 0, 0, 94, 0, "00061125")]
    public void TheEndingPagesFollowTheRound(int lastEnding, string visits, float score, int mainMood,
        float tired, float comfort, float joy, float health, string pages)
    {
        EnterMainScene();
        _gameplayData._lastGameEnding = lastEnding;
        int[] counts = visits.Split(',').Select(int.Parse).ToArray();
        _gameplayData._ChangeCurBedroomCount(counts[0]);
        _gameplayData._ChangeCurLivingCount(counts[1]);
        _gameplayData._ChangeCurReadingCount(counts[2]);
        _gameplayData._ChangeCurKitchenCount(counts[3]);
        _gameplayData._ChangeCurExercisCount(counts[4]);
        PlayerPrefs.SetFloat("CurScore", score);
        _gameplayData._curSpiritArray = new int[5];
        _gameplayData._curSpiritArray[mainMood] = 1;
        _gameplayData._ChangeCurTired(tired);
        _gameplayData._ChangeCurComfort(comfort);
        _gameplayData._ChangeCurJoy(joy);
        _gameplayData._ChangeCurHealth(health);
        Get<MainSceneUIControl>("EventSystem").PlayEnding();
        Assert.Equal(pages, string.Concat(Enumerable.Range(1, 4).Select(i =>
            Get<Image>("MainCanvas/endGamePnl/EndPage" + i).sprite.name.Substring("UI/EndImage/".Length))));
        // LastGameEnding takes the fourth page's number, for example 16 from "00061116".
        Assert.Equal(int.Parse(pages.Substring(6)), PlayerPrefs.GetInt("LastGameEnding"));
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(20, 20)]
    public void TheAlbumKeepsAtMostTwentyEndings(int saved, int after)
    {
        // The entries share one code whose last two digits cycle from 16 to 25.
        string[] album = Enumerable.Range(0, saved).Select(i => "010713" + (16 + i % 10)).ToArray();
        PlayerPrefs.SetString("endArray", string.Join(" ", album));
        SavedRound(9);
        EnterMainScene();
        PlayToSummary();
        Do("click MainCanvas/endGamePnl/save");
        string[] now = PlayerPrefs.GetString("endArray").Split(' ');
        Assert.Equal(after, now.Length);
        // With 20 saved, the oldest entry is dropped. In every case the new ending goes last.
        Assert.Equal(album.Skip(saved + 1 - after), now.Take(after - 1));
        Assert.Equal("00061116", now.Last());
    }

    [Fact]
    public void TheChatKeepsTwoTriggeredMessagesAndRenewsTheIdleOne()
    {
        EnterMainScene();
        ChatSystem chat = Get<ChatSystem>("EventSystem");
        Do("click MainCanvas/chat/options/sendMsgOptBtn");
        // Only the two newest triggered messages stay after the idle slot, which is renewed. The
        // option buttons follow the same order.
        chat.AddTriggeredMsgToList(20001);
        chat.AddTriggeredMsgToList(20002);
        chat.AddTriggeredMsgToList(20003);
        Do("wait 1");
        Assert.InRange(chat.sendMsgIdList[0], 11000, 11999);
        Assert.Equal(new[] { 20002, 20003 }, chat.sendMsgIdList.Skip(1));
        Transform offered = Scenes.Find("MainCanvas/chat/options").transform;
        Assert.Equal(new[] { chat.sendMsgIdList[0], 20002, 20003 },
            Enumerable.Range(0, offered.childCount).Select(i => offered.GetChild(i).GetComponent<SendMsgButton>().msgId));
    }

    [Fact]
    public void TheHeadIconChangesOnlyWithTheLevel()
    {
        EnterMainScene();
        Image head = Get<Image>("MainCanvas/topBar/head");
        // The sprite is nulled so that a reassignment can be seen: the call with 1 leaves it, and
        // the call with 4 sets it and turns the arrow.
        head.sprite = null;
        Get<HeadIconSwitch>("MainCanvas/topBar/head").ChangeHeadIcon(1);
        Assert.Null(head.sprite);
        Get<HeadIconSwitch>("MainCanvas/topBar/head").ChangeHeadIcon(4);
        Assert.Equal("UI/head/4", head.sprite.name);
        Assert.Equal(13.58f, Scenes.Find("MainCanvas/topBar/head/arrow").transform.localEulerAngles.z);
    }

    /// <summary>
    /// The upper bounds are inclusive: 20 is band 0, 20.5 band 1, 80 band 3 and 100 band 4. Above
    /// 100 the colour is left as it was.
    /// </summary>
    [Theory]
    [InlineData(20, 0)]
    [InlineData(20.5f, 1)]
    [InlineData(80, 3)]
    [InlineData(100, 4)]
    [InlineData(101, -1)]
    public void BarsAreColouredInBandsOfTwenty(float value, int band)
    {
        EnterMainScene();
        AttriColorChg bar = Get<AttriColorChg>("MainCanvas/topBar/joy");
        Color before = new Color(0, 0, 0);
        Get<Image>("MainCanvas/topBar/joy").color = before;
        bar.RefreshColor(value);
        Color[] bands = { bar.color0, bar.color1, bar.color2, bar.color3, bar.color4 };
        Assert.Equal(band < 0 ? before : bands[band], Get<Image>("MainCanvas/topBar/joy").color);
    }
}
