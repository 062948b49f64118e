/*
 * Checks NetMsgControl's request cycle against GameServer. A request waits in MsgTypeTempDict
 * until it is answered on a later frame, then runs its success or failure callback and updates the
 * models. A dropped connection fails the request at once. Every test starts from a fresh sandbox
 * with no login.
 */
using UnityEngine;
using Xunit;

// NetMsgControl against the game server stand-in, and the login centre.
[Collection("engine")]
public class NetworkTests
{
    public NetworkTests()
    {
        Sandbox.Fresh();
    }

    [Fact]
    public void AnswerArrivesOnALaterFrameWithTheModelUpdated()
    {
        bool isNew;
        string text;
        // Enter returns null when it succeeds, and it makes 100101 the player whose role the
        // request loads.
        Assert.Null(GameServer.Instance.Enter(100101, out isNew, out text));
        bool ok = false;
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", () => ok = true, null, true);
        Assert.Single(NetMsgControl.MsgTypeTempDict);

        // Calling Update in the same frame as the request does not deliver the answer; the answer
        // waits for the next tick.
        Singleton<NetMsgControl>.Instance.Update();
        Assert.False(ok);
        Assert.Single(NetMsgControl.MsgTypeTempDict);

        Sandbox.Tick();
        Assert.True(ok);
        Assert.Empty(NetMsgControl.MsgTypeTempDict);
        // One answer fills both UserModel and ElementModel.
        Assert.Equal("测试员", Singleton<UserModel>.Instance.Name);
        Assert.Equal(700, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone));
        Assert.Equal(2000, Singleton<ElementModel>.Instance.GoldCapacity);
    }

    [Fact]
    public void ErrorAnswerRunsFailureAndLeavesTheModel()
    {
        Singleton<UserModel>.Instance.Name = "before";
        bool ok = false, failed = false;
        // The only difference from the first test is "x" as the second argument. That brings an
        // error answer, which runs the failure callback and leaves the name set before untouched.
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "x", "", () => ok = true, () => failed = true, true);
        Sandbox.Tick();
        Assert.True(failed);
        Assert.False(ok);
        Assert.Equal("before", Singleton<UserModel>.Instance.Name);
    }

    [Fact]
    public void DroppedConnectionOpensTheDisconnectView()
    {
        Sandbox.LoginAs(100101);
        GameServer.Instance.Disconnect();
        bool failed = false;
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, () => failed = true, true);
        // With no connection, failure runs before the call returns, the disconnect view opens and
        // no request is left pending.
        Assert.True(failed);
        Assert.True(DisConnectView.Instance.IsOpen);
        Assert.Empty(NetMsgControl.MsgTypeTempDict);
    }
}
