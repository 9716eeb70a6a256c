/*
 * Loads Level1 through Program and checks how the level's scripts move the truss and magnet, blow
 * up the car and cycle the water. The checks read Play's status lines, Program's object fields and
 * Console output. Each test starts with Begin, whose frame builds and starts the scene before the
 * first Play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TrussMovesRightUpToItsSpeedCapAndSnapsBackOutsideItsBand()
    {
        Program.Begin("Level1");
        // Holds right for 180 frames.
        Program.Play("right 3");
        // At the cap of 7 it passed 10 and was put back at 0.
        Assert.InRange(Program.truss.transform.position.x, 1, 10);
        Assert.InRange(Program.truss.GetComponent<Rigidbody2D>().velocity.x, 7, 7.1f);
    }

    [Fact]
    public void MagnetPullsWhileJumpIsHeldAndMovesUp()
    {
        Program.Begin("Level1");
        Assert.Contains("pull=-300 particles=10 sound=on", Program.Play("jump"));
        // Jump was released at the end of the previous Play, so this status after two seconds of
        // up shows the pull off.
        Assert.Contains("pull=0 particles=0 sound=off", Program.Play("up 2"));
        Assert.True(Program.magnet.transform.position.y > 2);
        Assert.InRange(Program.magnet.GetComponent<Rigidbody2D>().velocity.y, 7, 7.1f);
    }

    [Fact]
    public void OnlyWaterBlowsUpTheCar()
    {
        Program.Begin("Level1");
        // A collider other than the water's must leave the car in place.
        Engine.Trigger(Program.car, new GameObject().AddComponent<Collider2D>());
        Assert.Single(GameObject.FindGameObjectsWithTag("Car"));
        Program.Play("splash");
        Assert.Contains(GameObject.FindGameObjectsWithTag("Explosion"), e => e.transform.position.x == 3 && e.transform.position.y == -1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Car"));
    }

    [Fact]
    public void WaterDrainsFloodsAndJudgesTheLevel()
    {
        Program.Begin("Level1");
        Assert.Contains("water.y=-2.02 flow=5@180", Program.Play("wait 2"));
        Assert.Contains("water.y=-5.00 flow=0@180", Program.Play("wait 5"));
        Assert.Contains("water.y=-2.95 flow=5@0", Program.Play("wait 25"));
        Assert.Contains("water.y=0.02 flow=0@0", Program.Play("wait 5"));
        System.IO.StringWriter log = new System.IO.StringWriter();
        // Debug.Log writes to Console in the stub, so from here on the log captures what the level
        // reports.
        System.Console.SetOut(log);
        Assert.Contains("flow=5@180", Program.Play("wait 3.5"));
        Program.Play("wait 5");
        AudioSource audio = Program.water.GetComponent<AudioSource>();
        Assert.Equal("Level Completed", log.ToString().Trim());
        Assert.True(audio.clip == Program.water.GetComponent<WaterScript>().win && audio.isPlaying);
        // Two seconds after the win the next level is active.
        Program.Play("wait 2");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);

        Program.Play("splash");
        // The splash blew up the car, so after 45.5 seconds the level plays its fail clip.
        Program.Play("wait 45.5");
        audio = Program.water.GetComponent<AudioSource>();
        Assert.True(audio.clip == Program.water.GetComponent<WaterScript>().fail && audio.isPlaying);
        Program.Play("wait 2");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // A car is back after the blast, so the level was built again.
        Assert.Contains("cars=1", Program.Play("wait"));
    }
}
