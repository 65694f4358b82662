/*
 * Plays the opening kick. While the helmet's Animator is in its kick state, the football's Kicked
 * bool is set and an upward force is added each frame. Once the ball reaches y 10, it is stopped,
 * its bool is reset and it is hidden.
 */
using UnityEngine;

public class OpeningController : MonoBehaviour
{
    public Animator animHelmet;
    public Animator animFootball;
    public GameObject football;

    // Start is called before the first frame update
    void Start()
    {
        animHelmet = GameObject.Find("Helmet").GetComponent<Animator>();
        animFootball = GameObject.Find("Football").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (animHelmet.GetCurrentAnimatorStateInfo(0).IsName("Helmet_Kick_Idle") == true)
        {
            animFootball.SetBool("Kicked", true);
            football.GetComponent<Rigidbody2D>().AddForce(transform.up * 0.05f);
        }

        if (football.transform.position.y >= 10)
        {
            football.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            animFootball.SetBool("Kicked", false);
            football.SetActive(false);
        }
    }
}
