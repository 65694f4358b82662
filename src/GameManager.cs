using UnityEngine;

public class GameManager : MonoBehaviour
{
    static GameManager gameManager;
    
    void Awake()
    {
        DontDestroyOnLoad(this);

        if (gameManager == null)
        {
            gameManager = this;
        }

        else 
        {
            Destroy(gameObject);
        }

        // Runs even in a duplicate, so every load restores time scale 1, which kicking requires.
        Time.timeScale = 1f;
        Application.targetFrameRate = 60;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
