/*
 * Meteor lifecycle: on its first water hit the sprite hides and a countdown starts; when it runs
 * out the object moves to layer 8, then a second countdown destroys it. Hitting the player
 * destroys it at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MeteoroScript : MonoBehaviour {
    public float colliderDestroyDelay;
    public float objDestroyDelay;
    private bool firstWaterCollision = false;
    private bool destroyedCollider = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Counts down only after a water hit and stops once the value is below zero.
        if(firstWaterCollision && colliderDestroyDelay >= 0)
        {
            colliderDestroyDelay -= Time.deltaTime;
        }

        // Runs every frame once the delay is negative.
        if (colliderDestroyDelay<0)
        {
            gameObject.layer = 8;
            destroyedCollider = true;
        }

        if(destroyedCollider && objDestroyDelay >= 0)
        {
            objDestroyDelay -= Time.deltaTime;
        }

        // An objDestroyDelay of zero or less destroys the object on its first frame, before any
        // collision.
        if (objDestroyDelay <= 0)
        {
            Destroy(this.gameObject);
        }

	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first water contact counts; later water contacts reach the Player check and do
        // nothing.
        if (collision.gameObject.tag.Equals("Water")&& !this.firstWaterCollision)
        {
            firstWaterCollision = true;
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (collision.gameObject.tag.Equals("Player"))
        {
            Destroy(this.gameObject);
        }
    }
}
