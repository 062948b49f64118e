/// <summary>Why the game server refused a login: maintenance (LOGIN_Fix), a banned account, or an account not on the test list.</summary>
public enum EmErrorNotice
{
    LOGIN_Fix = 1,
    PLATFORM_BLACK = 2,
    PLATFORM_WHITE = 3,
}
