/*
 * Runs the main menu: on start it finds the four menu buttons and the ball's animator, shows the
 * stored highscore, shows the buttons with the ball animation off, and unloads the loading scene
 * four seconds later. Choosing play hides the buttons, plays a confirm sound, starts the ball
 * animation and, 1.2 seconds later, adds the loading scene. Other handlers reload scene 0, quit,
 * or open fixed web pages.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneManager : MonoBehaviour
{
    private GameObject playBT;
    private GameObject moreGamesBT;
    private GameObject closeAppBT;
    private GameObject paypalBT;
    private Animator footballAnim;
    public TMP_Text highscoreText;

    void Start()
    {
        playBT = GameObject.Find("Play.Button");
        moreGamesBT = GameObject.Find("MoreGames.Button");
        closeAppBT = GameObject.Find("CloseApp.Button");
        paypalBT = GameObject.Find("Paypal.Button");
        // If no object is tagged Ball this line throws, and if it has no Animator, disabling it
        // below throws.
        footballAnim = GameObject.FindGameObjectWithTag("Ball").GetComponent<Animator>();

        // GetInt returns 0 when no highscore has been saved yet.
        highscoreText.text = "Highscore: " + PlayerPrefs.GetInt("Highscore");

        playBT.SetActive(true);
        moreGamesBT.SetActive(true);
        closeAppBT.SetActive(true);
        paypalBT.SetActive(true);
        footballAnim.enabled = false;

        StartCoroutine(UnloadLoadingScene());
    }

    void Update()
    {
        
    }

    public void LoadGameScene()
    {
        StartCoroutine(LoadGameDelay());
    }

    public void LoadMenuScene()
    {
        SceneManager.LoadScene(0);
    }

    public void CloseApp()
    {
        Application.Quit();
    }

    IEnumerator LoadGameDelay()
    {
        playBT.SetActive(false);
        moreGamesBT.SetActive(false);
        closeAppBT.SetActive(false);
        paypalBT.SetActive(false);
        FindObjectOfType<AudioManager>().Play("ConfirmSound");
        footballAnim.enabled = true;
        // The pause lets the sound and ball animation play before the loading scene appears.
        yield return new WaitForSeconds(1.2f);
        // Additive mode keeps the menu loaded underneath.
        SceneManager.LoadScene("LoadingScene",LoadSceneMode.Additive);
    }

    IEnumerator UnloadLoadingScene()
    {
        yield return new WaitForSeconds(4f);
        SceneManager.UnloadSceneAsync("LoadingScene", UnloadSceneOptions.None);
    }

    public void webLink_ItchIo()
    {
        Application.OpenURL("https://examplestudio.itch.io/");
    }

    public void webLink_PaypalMe()
    {
        Application.OpenURL("https://www.paypal.me/ExampleDeveloper");
    }
}
