/*
 * Binds the same click handler to the nine buttons lu/itme0 through lu/itme8; the handler only
 * prints the clicked object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select_Level : MonoBehaviour
{
    Button button;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 9; i++)
        {
            button = transform.Find("lu/itme" + i).GetComponent<Button>();

            EventTriggerListener.Get(button.gameObject).onClick = OnButtonClick;
        }
    }

    void OnButtonClick(GameObject go)
    {

        print(go.name);
    }
}
