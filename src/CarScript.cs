using UnityEngine;

public class CarScript : MonoBehaviour
{
    public GameObject carRoot;
    public GameObject explosion;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only water kills a car; destroying carRoot removes the whole car, which lowers the "Car"
        // tag count WaterScript compares at the end.
        if(collision.gameObject.tag == "Water")
        {
            Instantiate(explosion, gameObject.transform.position, Quaternion.identity);
            Destroy(carRoot);
        }
    }
}
