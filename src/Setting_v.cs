/*
 * Settings panel with a sound slider at index 0 and a music slider at index 1. Both start from the
 * stored user settings, and every change is forwarded to UIManager. Back writes the user data
 * before closing, and exit calls do_exit through SdkTool.
 */
using static UIManager;
using UnityEngine;
using UnityEngine.UI;

public class Setting_v : MonoBehaviour
{

    public Slider[] slider;

    /// <summary>
    /// Values are set before the listeners are added, so loading the stored volumes does not call
    /// SoundChange or MusicChange.
    /// </summary>
    private void Awake()
    {
        slider[0].value = UserData.Instance.user_setting.sound_volume;
        slider[1].value = UserData.Instance.user_setting.music_volume;
        slider[0].onValueChanged.AddListener(SoundChange);
        slider[1].onValueChanged.AddListener(MusicChange);
    }
    void Start()
    {
        transform.Find("back").GetComponent<Button>().onClick.AddListener(() =>
        {
            // User data is written before the panel is destroyed so the current settings are
            // saved.
            GameData.Instance.WriteUserData();
            NGUITools.Destroy(gameObject);
        });
        transform.Find("exit").GetComponent<Button>().onClick.AddListener(() =>
        {
            SdkTool.Instance.jo.Call("do_exit");

        });


        // These are the same values set in Awake. A Slider fires onValueChanged only when its
        // value actually changes, so this normally calls no handler.
        slider[0].value = UserData.Instance.user_setting.sound_volume;
        slider[1].value = UserData.Instance.user_setting.music_volume;
    }

    public void SoundChange(float val)
    {
        UIManagerScript.SoundChange(val);
    }
    public void MusicChange(float val)
    {
        UIManagerScript.MusicChange(val);
    }




}
