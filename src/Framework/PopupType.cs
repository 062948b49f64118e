/// <summary>Actions of the player pop-up menu.</summary>
public enum PopupType
{
    PersonalInfo,
    UnionInfo,
    Attack,
    RemoveFriend,
}
