using UnityEngine;

public class AddLayer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Sorting order 2 draws this mesh above renderers with lower orders.
        gameObject.GetComponent<MeshRenderer>().sortingOrder = 2;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
