using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class displaying loading progress bar and loading level in nonblocking thread
/// </summary>
public class LoadingBar : MonoBehaviour
{
    /// <summary>
    /// Fills a bar smoothly toward the async load progress, then activates the loaded scene.
    /// </summary>
    public GameObject loaderBar;                // Loading bar displayed on the scene
    public RectTransform loadingElement;        // Rotating element of the loading bar
    public string levelName;
    public Image bar;                           // Image filled by loading progress

    [Range(0f, 1f)]
    public float fillAmount;                    // Loading progress the bar moves to
    public float speedRotation;                 // Rotation speed of the loading element

    private AsyncOperation async;               // Helps to load level in nonblocking thread
    private bool destroying;                    // fDestroyAll is queued, once

    private const float HALF_LOAD = 0.5f;       // Progress shown while loading hasn`t started
    private const float DESTROY_TIME = 0.25f;   // Delay before destroying current level

    /// <summary>
    /// Method rotating loading element
    /// </summary>
    void FixedUpdate()
    {
        // The element spins clockwise at 5 degrees per second times speedRotation, independent of
        // frame rate.
        loadingElement.Rotate(new Vector3(0f, 0f, -5f) * Time.deltaTime * speedRotation);
    }

    /// <summary>
    /// Method filling loading bar and destroying current level when loading is over
    /// </summary>
    void Update()
    {
        if (async == null)
        {
            // Before fLoad is called, the bar drifts to half full so it never looks idle.
            fillAmount = HALF_LOAD;
        }
        else
        {
            // Progress is only allowed to increase, so the bar never moves backward.
            fillAmount = async.progress > fillAmount ? async.progress : fillAmount;
        }

        // The fill moves at most one full bar per second, so it goes from 0 to 0.5 in half a
        // second.
        bar.fillAmount = Mathf.MoveTowards(bar.fillAmount, fillAmount, Time.deltaTime);

        // Unity reports async progress as 0.9 when allowSceneActivation is false, so 0.9 is
        // treated as finished.
        if (bar.fillAmount >= 0.9f)
        {
            bar.fillAmount = 1f;
            // This runs every frame once the bar is full, but fDestroyAll is queued only once.
            if (!destroying) Invoke("fDestroyAll", DESTROY_TIME);
            destroying = true;
        }
    }

    /// <summary>
    /// Method takes level name, activate loading bar and start loading next level in nonblocking thread
    /// </summary>
    public void fLoad(string lvl = null)
    {
        loaderBar.SetActive(true);

        // A null or unknown scene name makes LoadSceneAsync fail, so callers must pass a real
        // scene name.
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(lvl);

        // Do not activate scean until loading progress going on
        async.allowSceneActivation = false;
    }

    /// <summary>
    /// Method destroing last level and turn on new level
    /// </summary>
    void fDestroyAll()
    {
        SceneManager.fUnloadScene(SceneManager.fGetActiveSceneName());

        // Activation happens only after the current scene has been asked to unload.
        async.allowSceneActivation = true;
    }
}
