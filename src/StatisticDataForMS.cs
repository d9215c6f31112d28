/*
 * Plain data holder with an id and one integer per team color.
 */
using UnityEngine;

public class StatisticDataForMS
{
	public int MS_id;

	public int Red_Value;

	public int Blue_Value;

	public int Yellow_Value;

	public int Green_Value;
}
