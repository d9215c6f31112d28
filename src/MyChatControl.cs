/*
 * Builds a chat display under a given parent object and keeps a bounded list of text lines in it.
 * Initialize must run first: it creates the container and line list, aligns them, and leaves
 * adding disabled. AddText ignores text until EnabledAddLine is set, then drops the oldest line
 * whenever the count reaches MainScript.ChatLineCount.
 */
using UnityEngine;

public class MyChatControl : MonoBehaviour {

	public bool EnabledAddLine { get; set; }

    

	public MyChatLines Lines;

	public GameObject ChatControlObj;
    public Font FontChat;

	public float Width;
	public float Height;

	private GameObject ParentObj;

	private Rect CameraRect( Camera ACamera )
	{
	  	return Utils.GetCameraBounds(ACamera);
	}
	
	public void DoUpdateAlign()
	{
 	   // Keeps the parent's x and z but sets y to the game camera bounds height plus 7.7.
 	   ChatControlObj.transform.position = new Vector3( ParentObj.transform.position.x , CameraRect( MainScript.CameraGame ).height + 7.7f , ParentObj.transform.position.z);
       Lines.DoUpdateAlign();
	}

	public void Initialize( GameObject AParentObj)
	{
		ParentObj = AParentObj;

		ChatControlObj = new GameObject("ChatControlObj");
 		ChatControlObj.transform.parent = AParentObj.transform;

		Lines = new MyChatLines();
	  	Lines.Initialize( ChatControlObj , this );
		
		DoUpdateAlign();

		EnabledAddLine = false;
	}
	
	public void Clear()
	{
	 	Lines.ClearLine();
	}
	
	public void AddText( string AText )
	{
	    if ( !EnabledAddLine ) return;
		
		if ( Lines.LinesCount() >= MainScript.ChatLineCount)
		{
		  Lines.DeleteLine(0);
		}
		Lines.AddLine( AText );
	}
}
