using UnityEngine;
using UnityEngine.UI;

public class Clause_V : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Both the back button and the main button close the panel by destroying this whole
        // GameObject.
        Button back = transform.Find("bg/back").GetComponent<Button>();

        back.onClick.AddListener(delegate () { NGUITools.Destroy(gameObject); });
        Button but = transform.Find("bg/Button").GetComponent<Button>();
        but.onClick.AddListener(delegate () { NGUITools.Destroy(gameObject); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
