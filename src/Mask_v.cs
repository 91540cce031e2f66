/*
 * A message popup that stores itself in a static instance: InfoMsg writes its text into the cont
 * label, and the back button destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mask_v : MonoBehaviour
{
    public static Mask_v _instance;

    public static Mask_v Instance
    {
        get
        {
            if (_instance == null)
            {
                // This only logs, and the null is still returned, so callers before Awake get
                // null.
                Debug.LogError("Awake error");
            }

            return _instance;
        }
    }

    void Awake()
    {
        _instance = gameObject.GetComponent<Mask_v>();
    }

    // Use this for initialization
    void Start()
    {
        transform.Find("back").GetComponent<Button>().onClick.AddListener(close);
    }

    void close()
    {
        NGUITools.Destroy(gameObject);
    }

    public void InfoMsg(string msg)
    {
        transform.Find("cont").GetComponent<Text>().text = msg;
    }
}
