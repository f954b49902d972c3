/*
 * Builds and tears down rooms with a particle burst. DoDestoryRoomAnimation destroys every direct
 * child tagged Room and plays the effect where it stood. DoSpawnRoomAnimation instantiates the
 * prefab named itemName from Resources/Prefabs/RoomPre under parent and plays the effect on each
 * direct child tagged RoomItems. Both particle fields load the same prefab once, when the class is
 * first used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class _roomItemSpawnAnim
{
    public static GameObject dustPrefab = (GameObject)Resources.Load("Prefabs/particle/par_levelup");
    public static GameObject dustPrefab_des = (GameObject)Resources.Load("Prefabs/particle/par_levelup");
    public static void DoDestoryRoomAnimation(this  Transform parent)
    {
        foreach (Transform itemTr in parent)
        {
            if (itemTr.tag == "Room")
            {
                GameObject dustPrefabGO = GameObject.Instantiate(dustPrefab_des, itemTr.position, itemTr.rotation);
                dustPrefabGO.GetComponent<ParticleSystem>().Play();
                GameObject.Destroy(itemTr.gameObject);
            }
        }
    }

    public static void DoSpawnRoomAnimation(this  string itemName, Transform parent)
    {
        Debug.Log("itemName" + itemName);
        GameObject roomPrefab = Resources.Load("Prefabs/RoomPre/" + itemName) as GameObject;
        GameObject roomGo = GameObject.Instantiate(roomPrefab, parent);
        foreach (Transform item in roomGo.transform)
        {
            if (item.tag == "RoomItems")
            {
                GameObject dustPrefabGO = GameObject.Instantiate(dustPrefab, item.transform.position, item.transform.rotation);
                dustPrefabGO.transform.SetParent(item);
                dustPrefabGO.transform.localScale = Vector3.one;
                dustPrefabGO.GetComponent<ParticleSystem>().Play();
            }
        }
    }
}
