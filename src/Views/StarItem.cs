/// <summary>The stars of a result: Star1 to Star3, as many shown as the stars won.</summary>
public class StarItem : AItemBase
{
    public void Refrush(int stars)
    {
        for (int i = 1; i <= 3; i++)
            UIUtility.Control("Star" + i, m_gameobj).SetActive(i <= stars);
    }
}
