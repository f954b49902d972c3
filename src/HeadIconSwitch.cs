/*
 * Sets the mood head icon to a level from 1 to 5 and rotates a pointer arrow to that level's
 * angle. A request for the level already shown changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeadIconSwitch : MonoBehaviour
{

    public GameObject SprArrow;

    [SerializeField]
    private Sprite[] headIcons = new Sprite[5];

    /// <summary>
    /// Starts at 0, so the first call with any level from 1 to 5 always applies.
    /// </summary>
    private int curHeadIcon = 0; 

    public void ChangeHeadIcon(int spr)
    {
        print("now spr = " + spr);
        if (curHeadIcon == spr)
        {
            Debug.Log("Spirit not change");
        }
        else
        {
            ChangeSprNum(spr);
            // spr is 1-based, so level 3 uses headIcons[2]. It must be 1 to 5 to index the five
            // sprites.
            GetComponent<Image>().sprite = headIcons[spr - 1];
            curHeadIcon = spr;
        }
    }

    private void ChangeSprNum(int spr)
    {
        // Levels outside 1 to 5 keep the level-1 angle.
        float tarEular = -43f;
        switch(spr)
        {
            case 1:
                tarEular = -43f;
                break;
            case 2:
                tarEular = -22.7f;
                break;
            case 3:
                tarEular = -4.6f;
                break;
            case 4:
                tarEular = 13.58f;
                break;
            case 5:
                tarEular = 33f;
                break;
            default:
                break;
        }
        print("try to rotate spirit arrow ");
        // Sets an absolute z angle, for example 13.58 degrees for level 4.
        SprArrow.transform.localEulerAngles = new Vector3(0, 0, tarEular);
    }
}
