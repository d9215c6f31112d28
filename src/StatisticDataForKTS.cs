/*
 * Plain data holder with an id and one integer per team color.
 */
using tvout;

public class StatisticDataForKTS
{
	public int KTs_id;

	public int Red_Value;

	public int Blue_Value;

	public int Yellow_Value;

	public int Green_Value;
}
