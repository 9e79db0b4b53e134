/*
 * Expects CameraMovement to keep its starting offset of (0, 0, -3) from the followed player,
 * settling on (5, 0, -3) within 40 frames. Mouse X then turns it to a yaw of 20 while it stays 3
 * units away, and Mouse Y moves the pitch until it stops at 70 either way. Once the component is
 * disabled, the camera must not move or turn.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class CameraMovementTests : Scene
{
    [Fact]
    public void CameraFollowsTurnsClampsAndStopsWhenDisabled()
    {
        var player = new GameObject("player");
        var cam = Inactive("cam");
        cam.transform.position = new Vector3(0, 0, -3);
        var cm = cam.AddComponent<CameraMovement>();
        cm.objectTofollow = player.transform;
        cam.SetActive(true);
        player.transform.position = new Vector3(5, 0, 0);
        Host.Frames(40);
        Assert.True(Vector3.Distance(new Vector3(5, 0, -3), cam.transform.position) < 0.01f);

        Host.Axis("Mouse X", 1);
        Host.Frames(10);
        Assert.Equal(20f, cam.transform.eulerAngles.y, 1);
        Assert.Equal(3f, Vector3.Distance(player.transform.position, cam.transform.position), 2);
        Host.Axis("Mouse X", 0);
        Host.Axis("Mouse Y", -1);
        Host.Frames(50);
        Assert.Equal(70f, cam.transform.eulerAngles.x, 1);
        Host.Axis("Mouse Y", 1);
        Host.Frames(80);
        // Euler angles read back in the range 0 to 360, so 290 is a pitch of -70, the upward match
        // of the 70 reached earlier.
        Assert.Equal(290f, cam.transform.eulerAngles.x, 1);

        var at = cam.transform.position;
        cm.enabled = false;
        player.transform.position = Vector3.zero;
        Host.Frames(10);
        Assert.Equal(at, cam.transform.position);
        Assert.Equal(290f, cam.transform.eulerAngles.x, 1);
    }
}
