/// <summary>
/// Value type holding three private integer version parts, each defaulting to 0.
/// </summary>
public struct VersionApp
{
    private int _major, _minor, _release;
}
