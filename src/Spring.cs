using UnityEngine;

public class Spring : MonoBehaviour {
    public float Velocity;
    public float dv;
    float acceleration;
    float targetHeight;
    public AnimationCurve evaluate;

    public float k = 0.025f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(acceleration > 1)
            Debug.Log(acceleration);
	}

    private void Awake()
    {
        // The spring rests at the height it is created at.
        targetHeight = transform.position.y;
    }

    private void FixedUpdate()
    {
        float x = transform.position.y - targetHeight;
        // Damped spring: pulls towards targetHeight with stiffness k, and the damping factor comes
        // from the curve evaluated at the previous acceleration.
        acceleration = -k * x - evaluate.Evaluate(acceleration) * Velocity;
        // Velocity is in units per physics step, not per second.
        Velocity += acceleration;
        float position = transform.position.y + Velocity;
        GetComponent<Rigidbody2D>().MovePosition(new Vector2(transform.position.x, position));
    }
}
