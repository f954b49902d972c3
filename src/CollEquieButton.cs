/*
 * Toggles whether a collected item is shown in the room. A click is ignored unless canEquie is
 * true. Otherwise it reads this item's flag in _gameplayData._collectEquieArray, where "1" means
 * placed, and takes the opposite branch: it swaps the button label, switches the image button's
 * marker, and hides or shows the scene object "coll_<CollId>" and its outline. Both branches then
 * pass CollId to _gameplayData.SaveEquieColl.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollEquieButton : MonoBehaviour
{
    public Button thisBtn;

    /// <summary>
    /// Clicks do nothing while this stays false, and it starts false.
    /// </summary>
    public bool canEquie = false;

    /// <summary>
    /// Indexes the placement flags and builds the scene object name, for example 3 gives "coll_3".
    /// </summary>
    public int CollId;

    public Button CollImageBtn;

    private void Start()
    {
        // The serialized thisBtn is overwritten here with the Button on this object, so the
        // listener always goes on that Button.
        thisBtn = gameObject.GetComponent<Button>();
        thisBtn.onClick.AddListener(ClickMe);
    }
    private void ClickMe()
    {
        if (canEquie)
        {
            // The item is currently placed, so this branch un-places it and sets the label back to
            // the place text.
            if (_gameplayData._collectEquieArray[CollId] == "1")
            {
                transform.Find("Text").GetComponent<Text>().text = "摆放";
                CollImageBtn.transform.Find("collImageequiebtn").gameObject.SetActive(false);
                string roomSp = "coll_" + CollId;
                GameObject findRoomSp = GameObject.Find(roomSp);
                // GameObject.Find only returns active objects. When none is found, the label and
                // marker still change.
                if (findRoomSp)
                {
                    SpriteRenderer findRoomSpRen= findRoomSp.GetComponent<SpriteRenderer>();
                    findRoomSpRen.enabled = false;
                    if (findRoomSp.GetComponent<cakeslice.Outline>())
                    {
                        findRoomSp.GetComponent<cakeslice.Outline>().enabled = false;
                    }
                }
            }
            else
            {
                transform.Find("Text").GetComponent<Text>().text = "取消摆放";
                CollImageBtn.transform.Find("collImageequiebtn").gameObject.SetActive(true);
                string roomSp = "coll_" + CollId;
                GameObject findRoomSp = GameObject.Find(roomSp);
                print(findRoomSp);
                if (findRoomSp)
                {
                    SpriteRenderer findRoomSpRen = findRoomSp.GetComponent<SpriteRenderer>();
                    print(findRoomSpRen);
                    findRoomSpRen.enabled = true;
                    string debugTest = PlayerPrefs.GetString("collectEquieArray");

                    print(debugTest);
                    if (findRoomSp.GetComponent<cakeslice.Outline>())
                    {
                        findRoomSp.GetComponent<cakeslice.Outline>().enabled = true;
                    }
                }
            }
            // Runs after either branch, so the saved state follows the visual change.
            _gameplayData.SaveEquieColl(CollId);
            string debugTest3 = PlayerPrefs.GetString("collectEquieArray");

            print(debugTest3);
        }
    }
}
