using System.Collections;
using MIVEFEN.Other.Info;
using UnityEngine;

/// <summary>
///     Implements a simple "load screen" that has a VERY simple animation, plus a progress bar, and monitors loading progress
///     to show this progress on the progress bar
///     <p>
///         AppLoader expects a scene called "Loader", and that is the first scene in the project that is loaded; it then
///         starts loading the first SnC scene, and waits for this scene to load, before activated it.
///     </p>
/// </summary>
public class AppLoader : MonoBehaviour
{
    private const string levelToLoad = "Menu";

    /// <remarks>Must be rendered on an object that has a progress variable in the shader</remarks>
    [Tooltip("Renderer for showing loading progress. Must support _Progress shader parameter")]
    public Renderer bgProgressRenderer;

    public PrivacyPolicy privacyPolicy;

    private bool adFinished;


    // Called by Unity game engine at start
    private void Start()
    {
        // do this so it won't be destroyed when the level loads
        DontDestroyOnLoad(gameObject);

        // Global.Init runs before the privacy popup is shown.
        Global.Init();

        // Loading starts only after the privacy popup closes. Scene activation stays off until
        // UpdateProgress allows it.
        PrivacyPolicy.onClosed += cl =>
        {
            var job = Application.LoadLevelAsync(levelToLoad);
            job.allowSceneActivation = false;
            StartCoroutine(UpdateProgress(job));
        };

        privacyPolicy.ShowPopup();
    }


    /// <summary>
    ///     Updates the fill amount of the image background using a number between 0 and 1; periodically
    ///     (each <see cref="AsyncOperation.progress" /> update) checks to see if the job is done, and once done
    ///     activates the job;
    /// </summary>
    /// <param name="job"> asynchronous load job </param>
    private IEnumerator UpdateProgress(AsyncOperation job)
    {
        var t = 0f;
        yield return null;
        yield return null;
        yield return null;

        if (AdManager.ShouldWaitForAd())
        {
            // Unity holds async progress at 0.9 while activation is disallowed, so 0.8 is
            // reachable. The bar covers only 0 to 0.08 here.
            while (job.progress < 0.8f)
            {
                bgProgressRenderer.material.SetFloat("_Progress", job.progress*0.1f);
                yield return null;
            }

            bool finalizedLoading = false;
            t = 0f;
            while(t < 5f)
            {
                if (!finalizedLoading && t > 1.5)
                {
                    finalizedLoading = true;
                    job.allowSceneActivation = true;
                }
                // The bar reaches 1.0 at t = 3 s. The scene activates at 1.5 s and the loop runs
                // until 5 s, so values up to 1.6 are set.
                bgProgressRenderer.material.SetFloat("_Progress", 0.1f + 0.9f * (t / 3.0f));
                yield return null;
                t += Time.deltaTime;
            }

            // An ad is shown only after the tutorial is completed, and force bypasses
            // CheckCounter. The wait ends through onAdClose, which ShowDelayedAd calls on every
            // path that shows no ad.
            if (TutorialManager.currentState == TutorialState.Completed)
            {
                AdManager.onAdClose = () => { adFinished = true; };
                    
                AdManager.ShowDelayedAd(true);
                while (!adFinished)
                {
                    yield return null;
                }
            }
        }
        else
        {
            job.allowSceneActivation = true;

            while (!job.isDone)
            {
                bgProgressRenderer.material.SetFloat("_Progress", job.progress);

                yield return null;
            }
        }

        Destroy(gameObject);
    }
}
