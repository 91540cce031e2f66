/*
 * Popup that spins the bg/zhuan image endlessly, pulses the close button and destroys itself when
 * that button is clicked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class IconShow : MonoBehaviour
{

    public static IconShow Instance { private set; get; }
    // Use this for initialization
    RectTransform image;
    public Image icon;

    public Button bt_close;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        image = transform.Find("bg/zhuan").GetComponent<RectTransform>();
        RectTransform re=transform.Find("bg/start").GetComponent<RectTransform>();
        // Turns 180° every 5 s; Incremental loops keep adding to the angle, and -1 repeats
        // forever.
        image.DOLocalRotate(new Vector3(0f, 0f, 180f), 5f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Unset);
        bt_close = transform.Find("back").GetComponent<Button>();
        // Scales the button to 0.8 and back again, one second each way, forever.
        bt_close.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1f).SetLoops(-1, LoopType.Yoyo);

        bt_close.onClick.AddListener(delegate {
            
            NGUITools.Destroy(gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The lookup runs on every call. If "paota2/&lt;level&gt;" is missing, the cast yields null
    /// and the sprite is cleared.
    /// </summary>
    public void setIconImage(int level)
    {
        icon = transform.Find("bg/icon").GetComponent<Image>();
        icon.sprite = Resources.Load("paota2/" + level,typeof(Sprite)) as Sprite;
    }
}
