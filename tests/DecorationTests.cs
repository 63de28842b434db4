using UnityEngine;
using Xunit;

public class DecorationTests : GameTest
{
    [Fact]
    public void CoinRotationTurnsByItsStepAfterEachPauseThroughUpdateCenter()
    {
        var coin = new GameObject("coin").AddComponent<CoinRotation>();
        Host.Step(2.9f);
        Assert.Equal(0f, coin.transform.eulerAngles.y, 1);
        Host.Step(0.4f);
        Assert.Equal(180f, coin.transform.eulerAngles.y, 1);
    }
}
