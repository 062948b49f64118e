using System;

/// <summary>The friend requests tab.</summary>
public class FriendRequestPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#9");
    }
}
