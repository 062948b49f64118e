/// <summary>
/// Sound categories; Effect is explicitly numbered 3.
/// </summary>
public enum SoundType
{
    Effect = 3,
}
