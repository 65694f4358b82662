/*
 * Drives a spawned football: it removes itself after three seconds or once it rises to y 10, adds
 * its score value when it enters the score zone, and plays sounds when it scores or hits the
 * sides.
 */
using UnityEngine;

public class FootballController_Prefab : MonoBehaviour
{
    public int scoreValue = 3;
    public int spriteOrder;
    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 3f);
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.y >= 10)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "ScoreZone")
        {
            // Turning off the collider stops later triggers and collisions for this ball, and
            // sorting order -4 draws it behind sprites with a higher order.
            gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
            FindObjectOfType<AudioManager>().Play("ScoreSound");
            spriteRenderer.sortingOrder = -4;

            ScoreManager.score += scoreValue;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Sides_C")
        {
            FindObjectOfType<AudioManager>().Play("ImpactSound");
        }
    }
}
