/*
 * Extends Sirius with the same three GameObject fields as MS_Base.
 */
using UnityEngine;

public class Sirius_Base : Sirius
{
	public GameObject Base_Life;

	public GameObject Fire;

	public GameObject BangFire;
}
