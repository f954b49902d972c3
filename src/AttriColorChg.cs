/*
 * Colours a status-bar image by value, in bands of twenty from color0 up to color4.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AttriColorChg : MonoBehaviour {

    public Color color0 = new Color32(0xCE, 0x56, 0x56, 0xff); // 不超过20
    public Color color1 = new Color32(0xFF, 0xB2, 0x52, 0xff); // 不超过40
    public Color color2 = new Color32(0xFF, 0xF8, 0x98, 0xff); // 不超过60
    public Color color3 = new Color32(0x5A, 0xD4, 0x83, 0xff); // 不超过80
    public Color color4 = new Color32(0x52, 0xE6, 0xDA, 0xff); // 不超过100

    /// <summary>
    /// Band tops are inclusive: 20 gives color0 and 20.5 gives color1. Above 100 no branch matches,
    /// so the previous colour stays.
    /// </summary>
    public void RefreshColor (float v) {
        if (v <= 20)
        {
            GetComponent<Image>().color = color0;
        }else if (v <= 40)
        {
            GetComponent<Image>().color = color1;
        }else if (v <= 60)
        {
            GetComponent<Image>().color = color2;
        }else if (v <= 80)
        {
            GetComponent<Image>().color = color3;
        }else if(v <=  100)
        {
            GetComponent<Image>().color = color4;
        }
    }
}
