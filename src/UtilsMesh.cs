using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so this behaviour does nothing on its own.
/// </summary>
public class UtilsMesh : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    
	// Update is called once per frame
	void Update ()
    {

    }


}
