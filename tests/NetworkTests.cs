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
        Assert.Null(GameServer.Instance.Enter(100101, out isNew, out text));
        bool ok = false;
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", () => ok = true, null, true);
        Assert.Single(NetMsgControl.MsgTypeTempDict);

        Singleton<NetMsgControl>.Instance.Update();
        Assert.False(ok);
        Assert.Single(NetMsgControl.MsgTypeTempDict);

        Sandbox.Tick();
        Assert.True(ok);
        Assert.Empty(NetMsgControl.MsgTypeTempDict);
        Assert.Equal("测试员", Singleton<UserModel>.Instance.Name);
        Assert.Equal(700, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone));
        Assert.Equal(2000, Singleton<ElementModel>.Instance.GoldCapacity);
    }

    [Fact]
    public void ErrorAnswerRunsFailureAndLeavesTheModel()
    {
        Singleton<UserModel>.Instance.Name = "before";
        bool ok = false, failed = false;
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
        Assert.True(failed);
        Assert.True(DisConnectView.Instance.IsOpen);
        Assert.Empty(NetMsgControl.MsgTypeTempDict);
    }

    [Fact]
    public void LoginCentreRefusesUnknownAccountsAndWrongPasswords()
    {
        long uid;
        string token;
        Assert.Equal("账号不存在", LoginCenter.Instance.Login(ReLoginType.PCLogin, "nobody", "123456", out uid, out token));
        Assert.Equal("密码错误", LoginCenter.Instance.Login(ReLoginType.PCLogin, "tester", "654321", out uid, out token));
        Assert.Null(LoginCenter.Instance.Login(ReLoginType.PCLogin, "tester", "123456", out uid, out token));
        Assert.True(LoginCenter.Instance.CheckToken(100101, token));
        Assert.Null(LoginCenter.Instance.Login(ReLoginType.UUID, "Android123", "Android123", out uid, out token));
        Assert.True(uid > 0);
    }

    [Fact]
    public void GameServerRefusesBannedAccountsAndMaintenance()
    {
        GameServer server = GameServer.Start("{\"serverState\":2,\"whiteList\":[5],\"players\":[{\"uid\":5,\"banned\":true,\"banText\":\"封禁\"}]}");
        bool isNew;
        string text;
        Assert.Equal(EmErrorNotice.PLATFORM_WHITE, server.Enter(6, out isNew, out text));
        Assert.Equal(EmErrorNotice.PLATFORM_BLACK, server.Enter(5, out isNew, out text));
        Assert.Equal("封禁", text);
        server.State.serverState = 0;
        Assert.Null(server.Enter(6, out isNew, out text));
        Assert.True(isNew);
    }
}
