using UnityEngine;
using Xunit;

public class MechanicsTests : EngineTest
{
    [Fact]
    public void UriWalksAndTurnsAtAWall()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        LevelRig.Box("Wall", null, new Vector3(6, 2, 0), new Vector3(1, 6, 4), "Wall");
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        var x1 = rig.Uri.transform.position.x;
        Assert.True(x1 > 3, "walked " + rig.Uri.transform.position);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        EngineHost.Run(2f);
        Assert.Equal(-1, rig.Uri.Direction);
        Assert.True(rig.Uri.transform.position.x < 5.5f, "turned " + rig.Uri.transform.position);
    }
}
