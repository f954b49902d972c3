/*
 * Highlights the children of the selected room by setting their outline color index, 1 to mark and
 * 0 to clear. ChoosingRoom outlines the first child of the given anchor and switches away from any
 * earlier room. CancelOutline(false) also clears the option menu and forgets the room, while
 * CancelOutline(true) moves the outline to the pending room.
 */
using UnityEngine;

public class OutlineManager : MonoBehaviour
{
    private Transform curRoom;
    private Transform nextRoom;
    private bool isChoosingRoom;

    private MainSceneUIControl uiController;
    // Use this for initialization
    void Start()
    {
        uiController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
    }

    public void ChoosingRoom(Transform room)
    {
        nextRoom = room.GetChild(0).transform;
        if (!isChoosingRoom)
        {
            DoOutline();
        }
        else
        {
            if (room == curRoom)
            {
                isChoosingRoom = false;
                CancelOutline(false);
            }
            else
            {
                CancelOutline(true);
            }
        }
    }
    public void CancelOutline(bool newRoom)
    {
        if (curRoom != null)
        {
            for (int i = 0; i < curRoom.childCount; i++)
            {
                if (curRoom.GetChild(i).GetComponent<cakeslice.Outline>())
                {
                    curRoom.GetChild(i).GetComponent<cakeslice.Outline>().color = 0;
                }

            }
        }
        if (newRoom)
        {
            DoOutline();
        }
        else
        {
            uiController.ClearCurOptMenu();
            curRoom = null;
            isChoosingRoom = false;
        }
    }
    private void DoOutline()
    {
        for (int i = 0; i < nextRoom.childCount; i++)
        {
            if (nextRoom.GetChild(i).GetComponent<cakeslice.Outline>())
            {
                nextRoom.GetChild(i).GetComponent<cakeslice.Outline>().color = 1;
            }
        }
        isChoosingRoom = true;
        curRoom = nextRoom;
    }

    /// <summary>
    /// After a level-up, the given room is outlined directly and becomes the current room.
    /// </summary>
    public void CurRoomLvUp(Transform room)
    {
        nextRoom = room;
        DoOutline();
    }
}
