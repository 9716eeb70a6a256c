using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneFlowTests
{
    static SceneFlowTests()
    {
        SceneManager.sceneLoaded += scene => new GameObject { tag = "MainCamera" }.AddComponent<SceneLogic>();
    }

    static SceneLogic Camera() => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneLogic>();

    static string Frames(string key = null)
    {
        if (key != null)
        {
            Input.Press(key);
        }
        Engine.Step(1 / 60f);
        Engine.Step(1 / 60f);
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void ScenesFollowTheFlow()
    {
        SceneManager.LoadScene("Menu");
        Assert.Equal("Level1", Frames("return"));
        SceneManager.LoadScene("Level5");
        Frames();
        Camera().NextScene();
        Assert.Equal("End", Frames());
        SceneManager.LoadScene("Level3");
        Frames();
        SceneLogic before = Camera();
        Assert.Equal("Level3", Frames("r"));
        Assert.NotSame(before, Camera());
        Camera().MenuScreen();
        Assert.Equal("Menu", Frames());
    }

    [Fact]
    public void ReturnInALevelAndNextSceneFromEndLoadNothing()
    {
        SceneManager.LoadScene("Level2");
        Frames();
        SceneLogic before = Camera();
        Assert.Equal("Level2", Frames("return"));
        Assert.Same(before, Camera());
        SceneManager.LoadScene("End");
        Frames();
        before = Camera();
        before.NextScene();
        Assert.Equal("End", Frames());
        Assert.Same(before, Camera());
    }
}
