/// <summary>
/// Gives every instance the one static TMyPlayerList, so all callers share the same players.
/// </summary>
public class ManagerPlayers
{

   public static TMyPlayerList PL = new TMyPlayerList();
    public TMyPlayerList PlayerList
    {
        get { return PL; }
    }
}
