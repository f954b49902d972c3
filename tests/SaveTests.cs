/*
 * A fresh PlayerPrefs file gets the defaults: first game, no round in progress, 16 hours and
 * bedroom level 1. EnterGame starts a round. After Relaunch rereads the saved file, the same calls
 * restore the day, score, health and music volume.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void FreshSaveGetsDefaultsAndEnterGameStartsThenResumesTheRound()
    {
        _gameplayData._CheckPlayerPrefs();
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirstGame"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsGaming"));
        Assert.Equal(16f, _gameplayData._curTime);
        Assert.Equal(1, _gameplayData._curBedroomLv);

        _gameplayData.EnterGame();
        Assert.Equal(1, _gameplayData._isGaming);
        5._ChangeCurDay();
        _gameplayData._ChangeCurScore(42);
        _gameplayData._ChangeCurHealth(33);
        PlayerPrefs.SetFloat("MusicValue", 0.3f);

        Relaunch();
        _gameplayData._CheckPlayerPrefs();
        _gameplayData.EnterGame();
        Assert.Equal(5, _gameplayData._curDay);
        Assert.Equal(42f, _gameplayData._curScore);
        Assert.Equal(33f, _gameplayData._curHealth);
        Assert.Equal(0.3f, _gameplayData._musicValue);
    }
}
