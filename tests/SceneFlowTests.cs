/*
 * Checks which scene each input or SceneLogic call leads to. It reads the active scene's name and
 * the SceneLogic on the camera, which Build makes anew on every load; Same and NotSame on it tell
 * a reload from no load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneFlowTests
{
    static SceneLogic Camera() => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneLogic>();
    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void ScenesFollowTheFlow()
    {
        Program.Begin("Menu");
        Program.Play("return");
        Assert.Equal("Level1", Scene());
        Program.Begin("Level5");
        // NextScene only queues the load, and the wait frame applies it.
        Camera().NextScene();
        Program.Play("wait");
        Assert.Equal("End", Scene());
        Program.Begin("Level3");
        SceneLogic before = Camera();
        Program.Play("r");
        Assert.Equal("Level3", Scene());
        Assert.NotSame(before, Camera());
        Program.Play("menu");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void ReturnInALevelAndNextSceneFromEndLoadNothing()
    {
        Program.Begin("Level2");
        SceneLogic before = Camera();
        Program.Play("return");
        Assert.Same(before, Camera());
        Program.Begin("End");
        before = Camera();
        // From End, NextScene leaves the same camera, so nothing loads.
        before.NextScene();
        Program.Play("wait");
        Assert.Same(before, Camera());
    }
}
