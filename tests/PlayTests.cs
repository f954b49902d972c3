/*
 * Three scenarios of play are checked. In the first, the chat offers an idle message for the mood
 * and answers it. In the second, a resumed round keeps its saved health. In the third, the bedroom
 * climbs a level from the exp its options earn and is saved at that level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void TheChatOffersAnIdleMessageOfTheMoodThatIsSentAndAnswered()
    {
        EnterMainScene();
        SendMsgButton offered = Get<SendMsgButton>("MainCanvas/chat/options/sendMsgOptBtn");
        // The idle message comes from the 11000–11999 range, and its text suits a fresh round's
        // mood.
        Assert.InRange(offered.msgId, 11000, 11999);
        Assert.Equal("好累啊", Shown("MainCanvas/chat/options/sendMsgOptBtn/Text"));
        Get<ChatSystem>("EventSystem").AddTriggeredMsgToList(20001);

        Do("click MainCanvas/chat/options/sendMsgOptBtn");
        // Sending costs half an hour, 16 to 15.5. The answer bubbles on the right appear only
        // after the 0.6 second wait.
        Assert.Equal(15.5f, _gameplayData._curTime);
        Assert.Equal("今天真的好累啊……", Shown("MainCanvas/chat/content/bblLeft/Text"));
        Assert.Null(Scenes.Find("MainCanvas/chat/content/bblRight"));
        Do("click MainCanvas/chat/options/sendMsgOptBtn", "wait 0.6");
        Transform content = Scenes.Find("MainCanvas/chat/content").transform;
        Assert.Equal(new[] { "辛苦啦，早点休息。", "恭喜恭喜！" }, Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i))
            .Where(b => b.name == "bblRight").Select(b => b.GetComponentInChildren<UnityEngine.UI.Text>().text));
    }

    [Fact]
    public void AResumedRoundKeepsItsHealth()
    {
        SavedRound(2);
        _gameplayData._ChangeCurHealth(50);
        EnterMainScene();
        Play(0, 1001);
        // The saved 50 plus the nap's 5 gives 55, so entering the scene does not reset health.
        Assert.Equal(55f, _gameplayData._curHealth);
    }

    [Fact]
    public void ALevelledRoomIsSavedAtTheLevelItShowsAndOutlined()
    {
        EnterMainScene();
        Play(0, 1001);
        // A nap and then option1101 earn enough exp for level 2. That resets the exp to 0, swaps
        // bedroom_1 for bedroom_2, adds the level-up particles and unlocks option1201.
        Play(0, 1101);
        Do("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurBedroomLv"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("CurBedExp"));
        Assert.Null(Scenes.Find("RoomContainer/bed/bedroom_1"));
        Assert.NotNull(Scenes.Find("par_levelup"));
        Assert.Equal(1, Get<cakeslice.Outline>("RoomContainer/bed/bedroom_2/items").color);
        Assert.True(Active("MainCanvas/bottom/options/optionbg/option1201"));
    }
}
