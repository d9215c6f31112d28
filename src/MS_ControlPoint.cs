/*
 * Extends MS with four GameObject references, one per team color.
 */
using tvout;
using UnityEngine;

public class MS_ControlPoint : MS
{
	public GameObject RedPoint;

	public GameObject BluePoint;

	public GameObject YellowPoint;

	public GameObject GreenPoint;
}
