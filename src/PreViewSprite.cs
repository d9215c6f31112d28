/// <summary>
/// Exposes one static flag, ChangeSprite, readable and settable from any code.
/// </summary>
public class PreViewSprite
{
    public static bool ChangeSprite { get; set; }
}
