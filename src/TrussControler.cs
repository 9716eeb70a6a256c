/*
 * Pushes this rigidbody sideways from the horizontal axis with up to 30000 force per second while
 * horizontal speed is under 7, and moves it back to (0, 4.5, 0) once x leaves the range -10 to 10.
 */
using UnityEngine;

public class TrussControler : MonoBehaviour
{
    private float force ;
    private float maxForce;
    private float maxSpeed;
    private Rigidbody2D myRigidbody2D;

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        
        maxForce = 30000;
        maxSpeed = 7;
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalAxis = Input.GetAxis("Horizontal");
        force = maxForce * horizontalAxis;
        if(Mathf.Abs(myRigidbody2D.velocity.x) < maxSpeed)
        {
            myRigidbody2D.AddForce(new Vector2 (force* Time.deltaTime,0));
        }

        // Only the position is reset, so the velocity carries over.
        if(transform.position.x < -10 || transform.position.x > 10)
        {
            transform.position = new Vector3(0, 4.5f,0);
        }
    }
}
