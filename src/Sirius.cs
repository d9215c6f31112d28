/*
 * Extends DOP with one field, Regim_Sirius, of type TVOutEnumSiriusType.
 */
using tvout;
using UnityEngine;

public class Sirius : DOP
{
	public TVOutEnumSiriusType Regim_Sirius;
}
