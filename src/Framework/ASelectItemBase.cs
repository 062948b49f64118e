/// <summary>
/// An item of the select groups, told when it becomes the selected one and when it stops being it.
/// </summary>
public abstract class ASelectItemBase : AItemBase
{
    public virtual void InSelect() { }

    public virtual void NoSelect() { }
}
