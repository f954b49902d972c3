/*
 * Checks the game's JSON tables in two ways. One test loads the main scene and checks table sizes
 * and the ids that link the tables to each other. The others feed one handmade row to a single
 * loader and check how its fields are parsed. Resources is a static table shared by all tests, so
 * Load puts the real file text back under the same path once it has built its component. That way
 * later tests still see the real data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void AllSevenTablesLoadAndEveryIdTheyNameIsThere()
    {
        // LoadScene only records the name, and the registered builder runs at the end of the
        // frame. Frame must therefore run before any controller can be fetched.
        Scenes.Register();
        SceneManager.LoadScene("Scenes/MainScene");
        Engine.Frame();
        var options = Get<OptionsJsonToLists>("GlobalController").optionListAll;
        var items = Get<ItemJsonToList>("GlobalController").itemToOptListAll;
        var levels = Get<AreaLvJsonToList>("GlobalController").areaLvList;
        var collection = Get<CollectionJsonToLists>("AchievementController").CollectionListAll;
        var endings = Get<EndlistJsonToLists>("EventSystem").EndlistListAll;
        var chat = Get<MsgJsonToList>("EventSystem");

        Assert.Equal(25, levels.Count);
        Assert.Equal(125, items.Count);
        Assert.Equal(36, collection.Count);
        // Ending ids must be exactly 0 to 25, in list order, with no gaps or repeats.
        Assert.Equal(Enumerable.Range(0, 26), endings.Select(e => e.endId));
        // An option id of 0 in an item marks an empty slot, so only non-zero ids must exist in the
        // options table.
        foreach (ItemToOpt item in items)
            foreach (int id in new[] { item.optionId1, item.optionId2, item.optionId3, item.optionId4, item.optionId5, item.optionId6 }.Where(id => id != 0))
                Assert.Contains(options, o => o.optionId == id);
        // Ids below zero in unlockAchieve are not required to exist in the collection.
        foreach (int id in options.SelectMany(o => o.unlockAchieve).Where(id => id >= 0))
            Assert.Contains(collection, c => c.collId == id);
        // This is the reverse check: every collectible must be named by at least one option's
        // unlockAchieve.
        Assert.All(collection, c => Assert.Contains(options, o => o.unlockAchieve.Contains(c.collId)));
        foreach (SendMsg msg in chat.sendMsgList)
            Assert.Contains(chat.replyMsgList, r => r.replyId == msg.msgReId);

        Assert.Equal(new[] { 0, 30 }, options.Find(o => o.optionId == 1001).unlockAchieve);
        Assert.Equal(new[] { 2, 1, 1, 1, 1 }, collection[30].areaLv);
        Assert.Equal("bedroom_2", levels.Find(l => l.areaId == 1 && l.areaLv == 2).roomPreName);
    }

    /// <summary>Loads one table of the given rows through its loader on a new object.</summary>
    static T Load<T>(string table, string json) where T : Component
    {
        string real = Path.Combine(System.AppContext.BaseDirectory, "Resources/JsonData/" + table + ".json");
        Resources.Register("JsonData/" + table, new TextAsset { text = json });
        // The new object is in the scene and active, so AddComponent wakes the loader at once,
        // while the test text is still registered.
        try { return new GameObject().AddComponent<T>(); }
        finally { Resources.Register("JsonData/" + table, new TextAsset { text = File.ReadAllText(real) }); }
    }

    [Fact]
    public void OptionsPairTheirUnlockListsByPosition()
    {
        // The row "3,7,9" with counts "2,4" is trimmed to the two pairs (3, 2) and (7, 4). The
        // unpaired 9 is dropped, while having fewer achievements than counts must throw.
        var options = Load<OptionsJsonToLists>("options", Option("3,7,9", "2,4")).optionListAll;
        Assert.Equal(new[] { 3, 7 }, options[0].unlockAchieve);
        Assert.Equal(new[] { 2, 4 }, options[0].unlockCount);
        Assert.ThrowsAny<System.Exception>(() => Load<OptionsJsonToLists>("options", Option("3", "2,4")));
    }

    /// <summary>
    /// Builds a one-row options table in which every value is a quoted string and only the two
    /// unlock fields vary.
    /// </summary>
    static string Option(string achieve, string count)
    {
        return "[{\"optionId\":\"1001\",\"timeCost\":\"1\",\"pressureScore\":\"1\",\"spiritChg\":\"0\",\"tiredChg\":\"0\",\"joyChg\":\"0\","
            + "\"comfortChg\":\"0\",\"healthChg\":\"0\",\"statChg\":\"0\",\"animPosX\":\"0\",\"animPosY\":\"0\",\"animId\":\"0\","
            + "\"unlockAchieve\":\"" + achieve + "\",\"unlockCount\":\"" + count + "\"}]";
    }

    [Fact]
    public void AnItemsLaterOptionsAreReadOnlyWhileEveryEarlierOneIsThere()
    {
        // optionId4 is missing from this row. The assertions expect optionId5 and optionId6 to
        // read as 0 even though the row gives them.
        var items = Load<ItemJsonToList>("itemsToOptions", "[{\"itemId\":\"1\",\"areaId\":\"1\",\"itemLv\":\"1\",\"spiritDem\":\"1\","
            + "\"optionId1\":\"1001\",\"optionId2\":\"1101\",\"optionId3\":\"1201\",\"optionId5\":\"1401\",\"optionId6\":\"1501\"}]").itemToOptListAll;
        Assert.Equal(1201, items[0].optionId3);
        Assert.Equal(0, items[0].optionId4);
        Assert.Equal(0, items[0].optionId5);
        Assert.Equal(0, items[0].optionId6);
    }

    [Fact]
    public void ACollectiblesRoomLevelsAreFiveDigits()
    {
        // "10230" is split digit by digit into [1, 0, 2, 3, 0]. The four-digit "1023" must throw.
        var collection = Load<CollectionJsonToLists>("collection",
            "[{\"id\":\"4\",\"countDmd\":\"2\",\"areaLv\":\"10230\",\"disArea\":\"3\"}]").CollectionListAll;
        Assert.Equal(new[] { 1, 0, 2, 3, 0 }, collection[0].areaLv);
        Assert.ThrowsAny<System.Exception>(() => Load<CollectionJsonToLists>("collection",
            "[{\"id\":\"4\",\"countDmd\":\"2\",\"areaLv\":\"1023\",\"disArea\":\"3\"}]"));
    }
}
