/*
 * Runs a timed round: the water sinks toward y = -5, rises toward y = 0 from 30 to 40 seconds,
 * then sinks again, with buoyancy flow only while it moves. After 45 seconds it compares the
 * number of Car-tagged objects with the number found in Start, plays the win or fail clip, and two
 * seconds later has the main camera's SceneLogic advance or reload the scene.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    private float timer;
    private int state;

    private BuoyancyEffector2D myBuoyancyEffector2D;
    private AudioSource myAudioSource;

    /// <summary>
    /// Makes the 45-second result fire once instead of every frame.
    /// </summary>
    private bool gameEnd;

    private int startingCars;

    public AudioClip win;
    public AudioClip fail;

    // Start is called before the first frame update
    void Start()
    {
        startingCars = GameObject.FindGameObjectsWithTag("Car").Length;
        gameEnd = false;
        timer = 0;
        state = 0;
        myBuoyancyEffector2D = gameObject.GetComponent<BuoyancyEffector2D>();
        myAudioSource = gameObject.GetComponent<AudioSource>();
    }

    void CallRestartLevel()
    {
        // Throws if no MainCamera-tagged object holds a SceneLogic.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneLogic>().RestartLevel();
    }

    void CallNextLevel()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneLogic>().NextScene();
    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;
        if (timer > 30)
        {
            state = 1;
        }

        // Later checks win, so at 35 s state is 1 and at 42 s it is 0 again.
        if (timer > 40)
        {
            state = 0;
        }

        if(timer > 45 && gameEnd == false)
        {
            gameEnd = true;
            if(GameObject.FindGameObjectsWithTag("Car").Length == startingCars)
            {
                Debug.Log("Level Completed");
                myAudioSource.clip = win;
                myAudioSource.Play();
                // Invoke finds the method by its name string, so renaming the method breaks this
                // call.
                Invoke("CallNextLevel",2);
            }
            else
            {
                Debug.Log("Level Failed");
                myAudioSource.clip = fail;
                myAudioSource.Play();
                Invoke("CallRestartLevel", 2);
            }
        }

        if(state == 0)
        { 
            if(gameObject.transform.position.y > -5)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - Time.deltaTime,0);
                // The flow angle is 180 while sinking and 0 while rising, which flips the flow
                // direction.
                myBuoyancyEffector2D.flowAngle = 180f;
                myBuoyancyEffector2D.flowMagnitude = 5;
            }
            else
            {
                myBuoyancyEffector2D.flowMagnitude = 0;
            }
           

        }

        if(state == 1)
        {
            
            if (gameObject.transform.position.y < 0)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + Time.deltaTime, 0);
                myBuoyancyEffector2D.flowAngle = 0;
                myBuoyancyEffector2D.flowMagnitude = 5;
            }
            else
            {
                myBuoyancyEffector2D.flowMagnitude = 0;
            }
        }
    }
}
