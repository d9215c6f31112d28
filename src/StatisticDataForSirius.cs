/// <summary>
/// Plain data holder that pairs Sirius_id with one integer, Base_LifeValue.
/// </summary>
public class StatisticDataForSirius
{
	public int Sirius_id;

	public int Base_LifeValue;
}
