/*
 * Loads scene 1 in the background while enlarging the loading sprites one at a time, then destroys
 * this object and has UIManagerScript close the background and show the game scene.
 */
using System.Collections;
using static UIManager;
using UnityEngine;

public class NewLoading : MonoBehaviour
{
	public Transform[] loadSprite;

	private int index;

	private AsyncOperation async = null;

	private float t;

	private void Start()
	{
		StartCoroutine(Load());
	}

	private IEnumerator Load()
	{
		async = Application.LoadLevelAsync(1);
		yield return async;
		async = null;
		NGUITools.Destroy(gameObject);
		UIManagerScript.CloseBackGround();
		UIManagerScript.ShowGameScene(-1f);
	}

	private void Update()
	{
		// Counts frames, not seconds: the highlight moves roughly every 30 frames.
		t += 0.01f;
		if (t > 0.3f)
		{
			t = 0f;
			index++;
			// Index only cycles 0 to 2, so any sprite past the third is never enlarged.
			if (index > 2)
			{
				index = 0;
			}
			for (int i = 0; i < loadSprite.Length; i++)
			{
				if (i == index)
				{
					loadSprite[i].localScale = new Vector3(60f, 60f, 1f);
				}
				else
				{
					loadSprite[i].localScale = new Vector3(46f, 46f, 1f);
				}
			}
		}
	}

	private void OnDestroy()
	{
	}
}
