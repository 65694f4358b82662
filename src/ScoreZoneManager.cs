/*
 * Adds scoreValue to the shared score whenever an object tagged Ball collides here.
 */
using UnityEngine;

public class ScoreZoneManager : MonoBehaviour
{
    public int scoreValue = 3;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ball")
        {
            ScoreManager.score += scoreValue;
        }
    }
}
