/*
 * Fades this object's entry panel out over one second and calls ChangeDayAnim(0) on the
 * MainSceneUIControl found on the EventSystem object. After 1.5 seconds it deactivates the panel.
 */
using UnityEngine;
using DG.Tweening;

public class NewStartPanelFade : MonoBehaviour {

    private MainSceneUIControl UIController;
    private CanvasGroup enterPnl;    
    
	// Use this for initialization
	void Start () {
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
        enterPnl = GetComponent<CanvasGroup>();
        enterPnl.DOFade(0, 1);
        UIController.ChangeDayAnim(0);
        Invoke("DisableThis", 1.5f);
	}

    void DisableThis()
    {
        gameObject.SetActive(false);
    }
	
}
