using System.Collections.Generic;

/// <summary>The player's mails: each one's id, and its state (0 unread, 1 read).</summary>
public class GC_MailList_Msg
{
    public List<ActivityStateBean> mails = new List<ActivityStateBean>();
}
