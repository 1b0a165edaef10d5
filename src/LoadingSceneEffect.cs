/*
 * Fades a full-screen overlay image by its alpha: each scene starts opaque and fades in, and
 * LoadNextScreen fades to opaque and then loads the named scene asynchronously while a slider
 * shows progress. Update advances whichever fade is active and, around fade in, dispatches the
 * shared ChangeScenesEvent.eventchange to a ManageEventCallMainMenu on objCallEvent. The static
 * load reference lets other scripts request a scene change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingSceneEffect : MonoBehaviour {

    // tao doi tuong scripts
    public static LoadingSceneEffect load;

    [HideInInspector]
    private string nameScence;
    public FadeEffect fadeType;
    public bool isFade;
    public float fadeSpeed;
    public bool ChangeScence;
    public GameObject objCallEvent;//gọi event thay đổi scren trong update
    public GameObject loadingBar;
    public Slider processBar;

    // cac bien dem
    private float process;
    private bool loadScreen;
    private bool isLoading;
    private bool firstLoad;

    Image img;
    /// <summary>
    /// White tint whose alpha alone is changed to fade the overlay image.
    /// </summary>
    Color colorx = new Color(1,1,1,1);
    void Awake()
    {
        // Each new instance overwrites the static reference, so callers reach the overlay of the
        // instance that awoke last.
        load = this;
    }

    void Start()
    {
        loadingBar.SetActive(false);
        img = GetComponent<Image>();// scripts Image
      
        
        isFade = false;
     
        loadScreen = false;

        firstLoad = false;

        // Starts at full opacity so the new scene is revealed by fading in.
        FadeInChangeScreen();

        // Restores normal game time on entering the scene.
        Time.timeScale = 1;
    }

    public void FadeInChangeScreen()
    {
      
        // The overlay blocks UI clicks during every fade; only a finished fade in releases it.
        img.raycastTarget = true;
        fadeType = FadeEffect.FadeIn;
        // Starts from maxFade (1), fully opaque.
        process = maxFade;
        isFade = true;
        firstLoad = true;
    }

    public void LoadNextScreen(string nameScene)
    {
        processBar.value = 0;
        nameScence = nameScene;
        // Both flags take effect on the next Update, where the finished fade out starts the load.
        FadeOutChangeScreen();
        loadScreen = true;
    }

    public void FadeOutChangeScreen()
    {
        img.raycastTarget = true;
        fadeType = FadeEffect.FadeOut;
        process = 0;
        isFade = true;
        // Clearing isLoading lets ChangeScene run again for this new request.
        isLoading = false;
    }

    // goi event thay  scren
    public void ChangeScreen()
    {

        // Loads at once without waiting for a fade, using whatever nameScence LoadNextScreen last
        // set.
        CancelInvoke();
        StopAllCoroutines();
        StartCoroutine(ChangeScene());
    }


    /// <summary>
    /// Alpha at which the loading bar appears during a fade out.
    /// </summary>
    float maxShowLoading = 0.6f;
    /// <summary>
    /// Fully opaque alpha: the end of a fade out and the start of a fade in.
    /// </summary>
    int maxFade = 1;

    /// <summary>
    /// Called once per frame
    /// </summary>
    void Update()
    {
        if (isFade)
        {

            switch (fadeType)
            {

                case FadeEffect.FadeIn:
                    // firstLoad makes the shop event run only on the first frame of a fade in; the
                    // map events below run when it ends.
                    if (firstLoad)
                    {
                        if (objCallEvent)
                        {
                            switch (ChangeScenesEvent.eventchange)
                            {
								case EventChange.Update:
                                objCallEvent.GetComponent<ManageEventCallMainMenu>().ShowShop();
                                    break;
                                default:
                                    break;
                            }
                        }
                        firstLoad = false;
                    }
                    // The step is per frame, not scaled by Time.deltaTime: with fadeSpeed 1 alpha
                    // drops 0.05 a frame and reaches 0 after about 20 frames.
                    process -= 0.05f * fadeSpeed;
                    if (process <= 0)
                    {
                        process = 0;
                        isFade = false;
                        img.raycastTarget = false;
                        if (objCallEvent)
                        {
                            switch (ChangeScenesEvent.eventchange)
                            {

                                case EventChange.NextMap:
                                    objCallEvent.GetComponent<ManageEventCallMainMenu>().MoveNextMap();
                                    break;
                                case EventChange.MoveToMap:
                                    objCallEvent.GetComponent<ManageEventCallMainMenu>().MoveCharMap();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    colorx.a = process;
                    img.color = colorx;

                    break;

                case FadeEffect.FadeOut:
                    process += 0.05f * fadeSpeed;
                    // With fadeSpeed 1 the bar appears around the 12th frame (alpha 0.6) and the
                    // load starts around the 20th.
                    if (process >= maxShowLoading)
                    {
                        loadingBar.SetActive(true);
                    }
                    if (process >= maxFade)
                    {
                        process = maxFade;
                        isFade = false;
                        loadingBar.SetActive(true);
                        // Only LoadNextScreen sets loadScreen, so a plain FadeOutChangeScreen
                        // darkens the screen without loading.
                        if (loadScreen)
                        {
                            CancelInvoke();
                            StopAllCoroutines();
                            StartCoroutine(ChangeScene());
                        }
                    }
                    colorx.a = process;
                    img.color = colorx;
                    break;
            }
            
        }
    }

    IEnumerator ChangeScene()
    {
        // isLoading blocks a second load while one is running.
        if (!isLoading)
        {
            isLoading = true;//ngan chan vong lap vo tan

            // load scene
            AsyncOperation async = SceneManager.LoadSceneAsync(nameScence);

            while (!async.isDone)
            {
                // Progress is copied to the bar each frame until the load finishes.
                processBar.value = async.progress;
                yield return null;
            }

        }
        StopAllCoroutines();

    }

}
