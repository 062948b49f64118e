using System;

public class PayModel : Singleton<PayModel>
{
    public bool HavaGooglePay()
    {
        throw new NotImplementedException("#8");
    }
}
