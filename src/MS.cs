/*
 * Extends DOP with one field, Regim_MS, of type TVOutEnumMSType.
 */
using tvout;
using UnityEngine;

public class MS : DOP
{
	public TVOutEnumMSType Regim_MS;
}
