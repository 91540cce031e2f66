/*
 * Help panel that closes on Escape or on its Close button, destroying itself and asking UIManager
 * to show the game menu.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
	void Awake () {
	}
	void Start () {
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Close();
		}
	}	
	
	
	void ButtonMessage(GameObject obj) {
		
		switch (obj.name) {
			case "Close":
				Close();
				break;
		}
		
	}
	
	void Close() {
        NGUITools.Destroy(gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
	}
}
