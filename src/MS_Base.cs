/*
 * Extends MS with three GameObject references and adds no behavior.
 */
using UnityEngine;

public class MS_Base : MS
{
	public GameObject Base_Life;

	public GameObject Fire;

	public GameObject BangFire;
}
