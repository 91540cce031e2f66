/*
 * Main menu. Each navigation button destroys the menu and asks UIManager to show the matching
 * screen. ExitGame and Escape both save through GameData and UIManager before quitting.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
	void Awake () {
	}

	void Start () {

	}
	
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Both saves run before Application.Quit, so user data is written before the app
            // closes.
            GameData.Instance.WriteUserData();
            UIManager.SaveData();
            Application.Quit();
        }
    }	
	
	void ButtonMessage(GameObject obj) {
		switch (obj.name) {
			case "StartGame":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameLevel();
                break;
			case "SetAnOption":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameSetting();
                break;
			case "Help":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameHelp();
                break;
			case "About":
                NGUITools.Destroy(gameObject);
                UIManager.UIManagerScript.ShowGameInfo();
                break;
			case "ExitGame":
                GameData.Instance.WriteUserData();
                UIManager.SaveData();
                Application.Quit();
                break;
		}
		
	}
}
