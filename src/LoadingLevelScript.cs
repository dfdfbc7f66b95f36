/*
 * Waits half a second after the scene starts, then loads asynchronously the level scene whose name
 * the level selection stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingLevelScript : MonoBehaviour {

	void Start () {
        StartCoroutine(LoadingIEnumeratior());
    }

    IEnumerator LoadingIEnumeratior() {
        yield return new WaitForSeconds(0.5f);

        AsyncOperation asyncLoading = SceneManager.LoadSceneAsync(PlayerPrefsManager.GetNameOfLevelShouldLoad());
        yield return asyncLoading;
        yield return null;
    }

}
