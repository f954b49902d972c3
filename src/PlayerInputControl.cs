/*
 * Turns touches into clicks on scene items. In the first frame with any touch, it spawns a hit
 * effect at the touch's world position. If the touch is not over UI, it looks for a 2D collider
 * under the touch and passes that transform to ClickOnItem. ClickOnItem updates the stats manager,
 * plays a click sound and shows the room name. The stats manager and UI controller are found by
 * scene object name in both Awake and Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PlayerInputControl : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it, and each instance's Awake and Start overwrite it.
    /// </summary>
    private static MainStatsCulculate statsManager;

    public GameObject hitEffect;

    [SerializeField]
    private SoundEffectManager soundManager;

    private MainSceneUIControl UIController;

    /// <summary>
    /// Latches after one handled touch and clears only in a frame with no touches, so holding a
    /// finger down fires once.
    /// </summary>
    private bool isTouching;

    public bool isShowRoomName;

    public bool isPlayingAnim;

    void Start()
    {
        statsManager = GameObject.Find("GlobalController").GetComponent<MainStatsCulculate>();
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();

        // Makes sure RoomContainer carries an EventTrigger by adding one when GetComponent finds
        // none.
        EventTrigger trigger = GameObject.Find("RoomContainer").GetComponent<EventTrigger>(); 
        if (trigger == null)
        {
            trigger = GameObject.Find("RoomContainer").AddComponent<EventTrigger>();
        }
    }

    void Awake()
    {
        statsManager = GameObject.Find("GlobalController").GetComponent<MainStatsCulculate>();
        UIController = GameObject.Find("EventSystem").GetComponent<MainSceneUIControl>();
    }

    public void OnClickFuncOne1() { print("Test Click----------fun 11"); }

    public void OnClickFuncOne(BaseEventData arg0) { print("Test Click----------fun 1"); }

    public void OnClickFuncTwo(BaseEventData arg0) { print("Test Click----------->fun 2"); }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // isTouching is set inside the loop, so in a press only the first touch is
                // handled. With two fingers down, touch 0 spawns the effect and touch 1 is
                // skipped.
                if (!isTouching)
                {
                    // z is forced to -10, whatever ScreenToWorldPoint returns.
                    Vector3 touchPos = new Vector3(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x, Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y, -10);
                    Instantiate(hitEffect, touchPos, hitEffect.transform.rotation);
                    isTouching = true;
                    if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(i).position))
                    {
                        print("用手机点，点到了UI");
                    }
                    else
                    {
                        // OverlapPoint takes a Vector2, so the z of the world point is dropped.
                        Collider2D hitcoll = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position));
                        if (hitcoll != null)
                        {   
                            ClickOnItem(hitcoll.transform);

                        }
                        else print("c is null");
                    }
                }
            }
        }

        else isTouching = false;
    }

    void ClickOnItem(Transform clickOnItem)
    {
        statsManager.SetCurAreaParent(clickOnItem);
        statsManager.GetItemOptions(clickOnItem.name);
        soundManager.PlaySoundEffect((int)SoundEffectManager.WhichSound.normalClick);

        // The room name is shown only on the first item click, because nothing here clears the
        // flag.
        if (!isShowRoomName)
        {
            isShowRoomName = true;
            UIController.ShowRoomName();
        }          
    }

    public void clickMe(string obj)
    {
        print(obj);
    }

    private void OnMouseUpAsButton()
    {
        Debug.Log("OnClick");
    }
}
