using UnityEngine;
using Xunit;

// One test for each job of shared/JOBS.md, through the example's scenes.
public class JobTests
{
    [Fact]
    public void J18_TimeScale_WheelStepsTheScaleAndQuittingResetsIt()
    {
        Play.Game();
        Host.Frames(1, "Wheel=-1");
        Host.Frames(1, "Wheel=-1");
        Assert.Equal(0.8f, Time.timeScale, 3);
        Assert.Equal(0.016f, Time.fixedDeltaTime, 4);
        Assert.Equal("Time Scale : 0.8", Play.Text("TimeScale"));
        Host.Frames(1, "Wheel=1");
        Assert.Equal("Time Scale : 0.9", Play.Text("TimeScale"));
        Application.Quit();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.True(Engine.quit);
    }
}
