/*
 * Empty component whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class Chat : MonoBehaviour {


	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
