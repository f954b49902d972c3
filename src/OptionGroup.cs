/*
 * Keeps one option button selected at a time and holds the flag that blocks confirm clicks while
 * an animation plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptionGroup : MonoBehaviour
{

    private int _choosingId;
    public bool isPlayingAnim;

    public void ResetUnselectButtons(int id)
    {
        _choosingId = id;
        OptionButton[] opts = GetComponentsInChildren<OptionButton>();
        foreach (var opt in opts)
        {
            if (opt.curOption.optionId != _choosingId)
            {
                opt.isSelected = false;
            }
        }
    }

    public void StartPlayAnim(float t)
    {
        StartCoroutine(PlayingAnim(t));
    }


    /// <summary>
    /// Sets the flag for t seconds. A second call while one is running starts another timer, and
    /// whichever ends first clears the flag.
    /// </summary>
    IEnumerator PlayingAnim(float t)
    {
        isPlayingAnim = true;
        print("is playing animation");
        yield return new WaitForSeconds(t);
        isPlayingAnim = false;
        print("stop playing animation");
    }

}
