/*
 * Adds a single GameObject reference, CommandHealth, to the KTSmart base class.
 */
using tvout;
using UnityEngine;

public class KTSmart_FlagUp : KTSmart
{
	public GameObject CommandHealth;
}
