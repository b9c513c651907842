/*
 * Keeps creating meteor copies above a random horizontal offset until the object goes away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeteorSpawnScript : MonoBehaviour {
    public GameObject meteoro;
    public float delay = 5f;
    public float initialDelay = 5f;

    // Use this for initialization
    void Start () {
        StartCoroutine("Spawn");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator Spawn()
    {
        // The first wait uses real time and ignores time scale, while the repeat waits below use
        // scaled time.
        yield return new WaitForSecondsRealtime(initialDelay);
        while (true)
        {
            // Offset is between 0 and 10 units to the right of the spawner, never to the left.
            float deltaX = Random.value * 10;
            Instantiate(meteoro, new Vector3(transform.position.x+deltaX,transform.position.y), Quaternion.identity);
            yield return new WaitForSeconds(delay);
        }
    }
}
