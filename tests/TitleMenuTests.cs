using StandIn;
using UnityEngine;
using Xunit;

public class TitleMenuTests : Scene
{
    [Fact]
    public void TitlePenguinWalksPlusX()
    {
        var go = new GameObject("penguin");
        go.AddComponent<TitlePenguinMove>();
        Host.Frames(50, 0.02f);
        Assert.Equal(3f, go.transform.position.x, 1);
    }
}
