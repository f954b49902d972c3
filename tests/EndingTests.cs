/*
 * Both tests play a round saved at day 9 to the end of its last week, then act on the summary
 * panel. Dropping the summary leads back to GameStart and a fresh round. Saving it adds the
 * round's page code to endArray and to the album.
 */
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
    [Fact]
    public void AfterAnEndingTheNextStartBeginsANewRound()
    {
        SavedRound(9);
        EnterMainScene();
        Stats.ChangeJoyValue(40);
        PlayToSummary();
        Assert.True(Active("MainCanvas/endGamePnl/finishbox"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsGaming"));

        // IsGaming is already 0 once the summary shows, so passing the start scene again begins at
        // week 0 with joy reset.
        Do("click MainCanvas/endGamePnl/drop", "wait 1");
        Assert.NotNull(Scenes.Find("GameStart"));
        PassStartScene();
        Assert.Equal(0, _gameplayData._curDay);
        Assert.Equal(0f, _gameplayData._curJoy);
        Assert.Equal("第0周", Shown("MainCanvas/topBar/date"));
        Assert.False(Active("MainCanvas/endGamePnl"));
    }

    [Fact]
    public void ASavedEndingIsInTheAlbum()
    {
        SavedRound(9);
        EnterMainScene();
        PlayToSummary();
        Do("click MainCanvas/endGamePnl/save", "wait 1");
        Assert.Equal("00061116", PlayerPrefs.GetString("endArray"));

        EnterMainScene();
        Do("click MainCanvas/collBtn", "click AchievementController/panel/showEnding");
        Assert.Equal("疲惫的日子", Shown("AchievementController/panel/endingGamePnl/content/endbg0/endtext"));
    }
}
