/*
 * Loads scenes by name: the next one in the chain Menu, Level1 to Level5, End; the current one
 * again; or Menu. The name is cached in Start, so NextScene and RestartLevel rely on Start having
 * run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLogic : MonoBehaviour
{
    string currentScene;
    public void NextScene()
    {
        

        // The cached name doesn't change during the call, so at most one branch loads, and End or
        // any unlisted name loads nothing.
        if(currentScene == "Menu")
        {
            SceneManager.LoadScene("Level1");
        }

        if (currentScene == "Level1")
        {
            SceneManager.LoadScene("Level2");
        }

        if (currentScene == "Level2")
        {
            SceneManager.LoadScene("Level3");
        }

        if (currentScene == "Level3")
        {
            SceneManager.LoadScene("Level4");
        }

        if (currentScene == "Level4")
        {
            SceneManager.LoadScene("Level5");
        }

        if (currentScene == "Level5")
        {
            SceneManager.LoadScene("End");
        }

    }

    public void MenuScreen ()
    {
        SceneManager.LoadScene("Menu");
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(currentScene);
    }

    // Start is called before the first frame update
    void Start()
    {
        currentScene = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("r")==true)
        {
            RestartLevel();
        }

        // Return advances only from Menu.
        if (Input.GetKeyDown("return")==true && currentScene == "Menu")
        {
            NextScene();
        }
    }
}
