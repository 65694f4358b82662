/*
 * Runs the loading overlay. It starts the Loading animation and, once the Animator reaches the
 * on-screen state, swaps the scene underneath and clears the bool. The active scene's build index
 * and GameSceneManager's loadMenu and loadGame flags decide which scene is unloaded and which is
 * added.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneManager : MonoBehaviour
{
    Animator anim;
    GameSceneManager gameSceneManager;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        gameSceneManager = GameObject.Find("SceneManagers").GetComponent<GameSceneManager>();

        anim.SetBool("Loading", true);
    }

    // Update is called once per frame
    void Update()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("UI_MainContainer_OnScreen") == true)
        {
            // When the active scene has build index 0, the menu scene is replaced by the game
            // scene.
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                SceneManager.UnloadSceneAsync("MenuScene", UnloadSceneOptions.None);
                
                anim.SetBool("Loading", false);

                SceneManager.LoadScene("GameScene", LoadSceneMode.Additive);
            }

            if (SceneManager.GetActiveScene().buildIndex == 1 && gameSceneManager.loadMenu)
            {
                SceneManager.UnloadSceneAsync("GameScene", UnloadSceneOptions.None);
                
                anim.SetBool("Loading", false);

                SceneManager.LoadScene("MenuScene", LoadSceneMode.Additive);
            }
            
            // With loadGame set, the game scene is unloaded and added again, which restarts it.
            if (SceneManager.GetActiveScene().buildIndex == 1 && gameSceneManager.loadGame)
            {
                SceneManager.UnloadSceneAsync("GameScene", UnloadSceneOptions.None);
                
                anim.SetBool("Loading", false);

                SceneManager.LoadScene("GameScene", LoadSceneMode.Additive);
            }
        }
    }
}
