/*
 * Controls the game scene's start and exit. Awake looks up the input, timer, start canvas and
 * player components, and Start disables the timer and player scripts, then unloads the additive
 * loading scene after 2.25 seconds. The first tap sets gameStarted, plays a voice cue, enables
 * those scripts and hides the canvas. LoadGameScene and LoadMenuScene set a flag that the loading
 * scene's manager reads to choose its next scene, then add the loading scene after a confirm
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    SwipeInput swipeInput;
    TimerManager timerManager;
    GameObject startCanvas;
    HelmetController helmetController;
    HelmetMovement helmetMovement;

    public float delayLoad;
    public string sceneName_1;
    public string sceneName_2;

    public bool gameStarted;
    public bool loadMenu;
    public bool loadGame;

    void Awake()
    {
        swipeInput = GameObject.Find("SceneManagers").GetComponent<SwipeInput>();
        startCanvas = GameObject.Find("StartingCanvas");
        timerManager = GetComponent<TimerManager>();
        helmetController = GameObject.FindGameObjectWithTag("Player").GetComponent<HelmetController>();
        helmetMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<HelmetMovement>();

        startCanvas.SetActive(true);
        gameStarted = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        timerManager.enabled = false;
        helmetController.enabled = false;
        helmetMovement.enabled = false;

        StartCoroutine(UnloadLoadingScene());
    }

    // Update is called once per frame
    void Update()
    {
        // The gameStarted check makes this block run on the first tap only; HelmetMovement also
        // waits on this flag before moving.
        if (swipeInput.Tap && gameStarted == false)
        {
            gameStarted = true;
            FindObjectOfType<AudioManager>().Play("GoVO");
            timerManager.enabled = true;
            helmetController.enabled = true;
            helmetMovement.enabled = true;
            startCanvas.SetActive(false);
        }
    }

    public void LoadGameScene()
    {
        loadGame = true;
        StartCoroutine(LoadGameDelay());
    }

    public void LoadMenuScene()
    {
        loadMenu = true;
        StartCoroutine(LoadMenuDelay());
    }
    
    IEnumerator UnloadLoadingScene()
    {
        yield return new WaitForSeconds(2.25f);
        SceneManager.UnloadSceneAsync("LoadingScene", UnloadSceneOptions.None);
    }

    IEnumerator LoadMenuDelay()
    {
        FindObjectOfType<AudioManager>().Play("ConfirmSound");

        // The 0.2 second wait leaves a gap between the confirm sound starting and the loading
        // scene being added on top.
        yield return new WaitForSeconds(0.2f);

        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
    }

    IEnumerator LoadGameDelay()
    {
        FindObjectOfType<AudioManager>().Play("ConfirmSound");

        yield return new WaitForSeconds(0.2f);

        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
    }
}
