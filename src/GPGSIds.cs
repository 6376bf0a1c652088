/// <summary>
/// Static class exposing one compile-time string constant, achievement_levelup, for callers.
/// </summary>
public static class GPGSIds {
  public const string achievement_levelup = "ACHIEVEMENT_LEVELUP_ID_PLACEHOLDER";
}
