using UnityEngine;

/// <summary>
/// Class defining loading progress and load level in nonblocking thread
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public GameObject loadingScreen;        // Dispalying loading bar on scean
    private AsyncOperation async;           // Helps to load level in nonblocking thread

    private const float HALF_LOAD = 0.5f;   // Const value that need to display loading progress on the screen
    private const float DESTROY_TIME = 0.25f; // Const values indicate to complete loading progress and starting to destroy current level

    /// <summary>
    /// The loading flag makes the 0.9 check fire only once per load, so fDestroyAll is scheduled a
    /// single time.
    /// </summary>
    private bool loading;
    /// <summary>
    /// Method checks loading progress and destroy current level if loading progress is over
    /// </summary>
    void Update()
    {
        // 0.9 is the highest progress Unity reports while scene activation is held back.
        if (loading && async.progress >= 0.9f)
        {
            // If loading is almost over destroy current level
            Invoke("fDestroyAll", DESTROY_TIME);

            loading = false;
        }
    }

    /// <summary>
    /// Method takes level name, activate loading progress and start loading next level in nonblocking thread 
    /// </summary>
    public void fLoad(string lvl = null)
    {
        loading = true;
        // Activate loading barto display loading progress on the screen
        loadingScreen.SetActive(true);

        // Starting loading next level
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(lvl);    

        // Do not activate scean until loading progress going on
        async.allowSceneActivation = false;
    }

    /// <summary>
    /// Method destroing last level and turn on new level
    /// </summary>
    void fDestroyAll()
    {
        // Destroing last level
        SceneManager.fUnloadScene(SceneManager.fGetActiveSceneName());

        // Activating new scean
        async.allowSceneActivation = true;
    }
}
