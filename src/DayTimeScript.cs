/*
 * Swaps this object's sprite to a morning, afternoon or night image by the local clock hour.
 * Update reads the hour every frame and assigns the matching period; the property setter turns
 * that period into a sprite on the SpriteRenderer.
 */
using UnityEngine;

public class DayTimeScript : MonoBehaviour {
    public Sprite manha;
    public Sprite tarde;
    public Sprite noite;

    enum Daytime
    {
        Manha,
        Tarde,
        Noite
    }

    Daytime dtime;
    Daytime dayTime
    {
        get
        {
            return this.dtime;
        }
        // Picks the sprite by period; any value not morning or afternoon falls to the night
        // sprite.
        set
        {
            switch (value)
            {
                case Daytime.Manha:
                    GetComponent<SpriteRenderer>().sprite = this.manha;
                    break;
                case Daytime.Tarde:
                    GetComponent<SpriteRenderer>().sprite = this.tarde;
                    break;
                default:
                    GetComponent<SpriteRenderer>().sprite = this.noite;
                    break;
            }
        }
    }
    
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        int currentTime = System.DateTime.Now.Hour;

        // The three ranges split hours 0–23 without overlap, so exactly one branch runs each
        // frame; for example hour 3 gives night.
        if(currentTime>=4 && currentTime < 12)
        {
            dayTime = Daytime.Manha;
        }
        if (currentTime >= 12 && currentTime < 18)
        {
            dayTime = Daytime.Tarde;
        }
        if (currentTime >= 18 || currentTime < 4)
        {
            dayTime = Daytime.Noite;
        }


    }

}
