/// <summary>
/// Pocket positions, upper row then lower row, with None as default.
/// </summary>
public enum eNamePocketBot
{
    None,
    UpLeft,
    UpCenter,
    UpRight,
    DownLeft,
    DownCenter,
    DownRight,
}
