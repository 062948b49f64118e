/// <summary>The state of one thing of an activity (a day, a box, a card): 0 not reached, 1 claimable, 2 claimed.</summary>
public class ActivityStateBean
{
    public int id;
    public int state;
}
