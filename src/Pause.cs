/*
 * Runs the in-game pause dialog. "ok" starts a coroutine that restores normal time, loads build
 * scene 2 asynchronously and only then swaps the UI to the level screen. "stop" resumes play by
 * resetting timeScale and the shared gameState, then closes the dialog. Restart follows the same
 * wait-then-swap pattern with scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using static UIManager;
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{

    private Button ok;
    private Button back;
    private AsyncOperation async;
    // Start is called before the first frame update
    void Start()
    {
        ok = transform.Find("ok").GetComponent<Button>();
        back = transform.Find("stop").GetComponent<Button>();
        ok.onClick.AddListener(() =>
        {
            StartCoroutine(ReturnGameLevel());
        });
        back.onClick.AddListener(() =>
        {
            // gameState is reached through the static import of UIManager; setting it back to run
            // together with timeScale 1 undoes the pause.
            Time.timeScale = 1f;
            gameState = GameState.run;
            NGUITools.Destroy(gameObject);
        });

    }



    //返回关卡页面
    IEnumerator ReturnGameLevel()
    {
        // timeScale is reset before the scene switch so the level screen is not left paused.
        Time.timeScale = 1f;
        async = Application.LoadLevelAsync(2);
        // The coroutine waits here until the scene load completes. The dialog is destroyed and the
        // UI changed only afterward.
        yield return async;
        NGUITools.Destroy(gameObject);
        UIManagerScript.ShowGameLevel();
        UIManagerScript.CloseGameScene();
    }

    //再玩一次
    IEnumerator Restart()
    {

        // Unlike ReturnGameLevel, timeScale is restored only after the scene has loaded and the
        // game scene is shown.
        async = Application.LoadLevelAsync(1);
        yield return async;
        UIManagerScript.CloseBackGround();
        UIManagerScript.ShowGameScene(-1f);
        Time.timeScale = 1f;
        NGUITools.Destroy(gameObject);
    }



}
