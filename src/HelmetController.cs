using UnityEngine;

public class HelmetController : MonoBehaviour
{
    public GameObject footballPrefab;
    SwipeInput swipeInput;
    
    public float kickRate = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        swipeInput = GameObject.Find("SceneManagers").GetComponent<SwipeInput>();
    }

    // Update is called once per frame
    void Update()
    {
        // Swipes do nothing unless time scale is exactly 1; each swipe spawns one ball half a unit
        // above.
        if (swipeInput.SwipeUp == true && Time.timeScale == 1)
        {
            GameObject football = Instantiate(footballPrefab, transform.position + transform.up * 0.5f, Quaternion.identity);

            football.GetComponent<Rigidbody2D>().AddForce(transform.up * 0.05f);
        }
    }
}
