/*
 * Turns player input into vertical motion and a toggled pulling field. The vertical axis pushes
 * the rigidbody while vertical speed is under 7; holding Jump sets the point effector to -300 with
 * particles and sound, and releasing Jump switches all three off.
 */
using UnityEngine;

public class MagnetController : MonoBehaviour
{
    private float force ;
    private float maxForce;
    private float maxSpeed;

    private Rigidbody2D myRigidbody2D;
    private PointEffector2D myPointEffector2d;
    private AudioSource myAudioSource;
    private ParticleSystem myParticleSystem;

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        myPointEffector2d = gameObject.GetComponent<PointEffector2D>();
        myAudioSource = gameObject.GetComponent<AudioSource>();
        myParticleSystem = gameObject.GetComponent<ParticleSystem>();
        maxForce = 30000;
        maxSpeed = 7;
        myPointEffector2d.forceMagnitude = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float verticalAxis = Input.GetAxis("Vertical");
        force = maxForce * verticalAxis;
        if (Mathf.Abs(myRigidbody2D.velocity.y) < maxSpeed)
        {
            // Multiplying by deltaTime keeps the push per second steady, so a full axis at 0.02 s
            // adds 600.
            myRigidbody2D.AddForce(new Vector2(0, force * Time.deltaTime));
        }

        if (Input.GetButtonDown("Jump"))
        {
            myPointEffector2d.forceMagnitude = -300;
            // EmissionModule is a view onto the particle system, so setting the rate on this copy
            // changes the emission.
            ParticleSystem.EmissionModule em = myParticleSystem.emission;
            em.rateOverTime = 10;
            myAudioSource.Play();
        }

        if(Input.GetButtonUp("Jump"))
        {
            myPointEffector2d.forceMagnitude = 0;
            ParticleSystem.EmissionModule em = myParticleSystem.emission;
            em.rateOverTime = 0;
            myAudioSource.Stop();

            
        }
    }

}
