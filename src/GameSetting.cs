/*
 * Settings panel for the sound and music volumes. It loads both values from UserData into two
 * sliders and forwards slider changes to UIManager. Pressing the Close button or Escape saves the
 * user data, destroys the panel and shows the game menu.
 */
using UnityEngine;
/// <summary>
/// type: scene
/// Name: GameSetting
/// Usage: Setting (sound and music)
/// </summary>
public class GameSetting : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is the sound slider and index 1 the music slider, so the array needs at least two
	/// entries.
	/// </summary>
	public UISlider[] slider;
	
	void Awake()
	{
		slider[0].sliderValue=UserData.Instance.user_setting.sound_volume;
		slider[1].sliderValue=UserData.Instance.user_setting.music_volume;
	}
	
	void Start()
	{
		slider[0].sliderValue=UserData.Instance.user_setting.sound_volume;
		slider[1].sliderValue=UserData.Instance.user_setting.music_volume;
	}
	
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
		
	void SoundChange(float val)
	{
		UIManager.UIManagerScript.SoundChange(val);
	}
		
	void MusicChange(float val)
	{
		UIManager.UIManagerScript.MusicChange(val);
	}
		
	void ButtonMessage(GameObject obj)
	{
		
		switch(obj.name)
		{
			case "Close":
				Close();
				break;
			default:
			break;
		}
	}

	void Close()
	{
		// Saving comes before the destroy so that the volume changes persist.
		GameData.Instance.WriteUserData();
		NGUITools.Destroy(gameObject);

		UIManager.UIManagerScript.ShowGameMenu();
	}
}
