/// <summary>The level-up layout and the map change: editing MapModel's new layout in NewMapEdittView.</summary>
public class MapEditMode : EditMode
{
    public static new MapEditMode instant;

    public override void Enter()
    {
        instant = this;
        Rebuild();
    }

    protected override APanelBase View
    {
        get { return NewMapEdittView.Instance; }
    }

    protected override bool Limit
    {
        get { return NewMapEdittView.Instance.Limit; }
    }

    protected override void RefreshStepDamage()
    {
        NewMapEdittView.Instance.RefreshStepDamage();
    }
}
