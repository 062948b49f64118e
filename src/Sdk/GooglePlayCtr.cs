using System;

/// <summary>Google Play billing, through the billing of stubs/Android.</summary>
public class GooglePlayCtr : MonoSingleton<GooglePlayCtr>
{
    public void InitGooglePayBuilder()
    {
        throw new NotImplementedException("#8");
    }
}
