/*
 * Makes hint images pulse. _DoHintAnim fades an image to opaque and back endlessly, and
 * AttributeHintController starts this on its own Image.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public static class _commonEffects
{
    public static void _DoHintAnim(this Image hint)
    {
        hint.DOFade(1, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }

    public static void _DoImgFade(this Image img)
    {

    }
    public static void _DoImgAppear(this Image img)
    {

    }
}

public class AttributeHintController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Image>()._DoHintAnim();
    }

}
