/*
 * Keeps one persistent loader that loads scenes asynchronously and is active only while a load is
 * running. On start it loads "GameScene".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    private static SceneLoader _instance;

    public static SceneLoader Instance
    {
        get
        {
            return _instance;
        }
    }

    public void LoadSceneAsync(string sceneName)
    {
        // StartCoroutine fails on an inactive object, so the loader activates itself first. The
        // coroutine turns it off again after the scene has finished loading.
        gameObject.SetActive(true);
        StartCoroutine(waitForSceneLoading(sceneName));
    }

    private IEnumerator waitForSceneLoading(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        yield return operation;
        gameObject.SetActive(false);
    }

    private void Awake()
    {
        // If another instance is already stored, that older object is destroyed and this one is
        // stored in its place.
        if (_instance != null
            && _instance != this)
        {
            Destroy(_instance.gameObject);
        }
        _instance = this;

        // The loader survives scene changes, so the object running the load isn't unloaded by the
        // load itself.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        LoadSceneAsync("GameScene");
    }
}
