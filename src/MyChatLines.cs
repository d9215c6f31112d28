/*
 * Holds the chat's text lines as a vertical stack under a container object that Initialize
 * creates, so Initialize must run before any other call. A new line goes StepLineY below the last
 * one, or at the container's position when the list is empty. Deleting a line re-stacks the rest
 * from the container downward, and clearing finalizes every line and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyChatLines : MonoBehaviour {

	private List<MyChatLine> Lines;
	public GameObject LinesObj;
	private MyChatControl ChatControl;
	private GameObject ParentObj;
	/// <summary>
	/// Vertical gap between consecutive lines, which grow downward; for example, the third line
	/// sits 0.76 below the first.
	/// </summary>
	public float StepLineY = 0.38f;

	public MyChatLines()
	{
		
	}

	public void DoUpdateAlign()
	{
	   LinesObj.transform.position = new Vector3( ParentObj.transform.position.x , ParentObj.transform.position.y, ParentObj.transform.position.z);
	}

	public void Initialize( GameObject AParentObj , MyChatControl AChatControl ) {
		
		Lines = new List<MyChatLine>();
		
		LinesObj = new GameObject("LinesObj");
		ParentObj = AParentObj;
		LinesObj.transform.parent = AParentObj.transform;
		DoUpdateAlign();
		ChatControl = AChatControl;
	}

	public void AddLine( string AText )
	{
		var ChatLine = new MyChatLine();
		ChatLine.Initialize( LinesObj , ChatControl );
		ChatLine.FullTextLine = AText;
		if ( Lines.Count != 0 )
		{
		  ChatLine.LineObj.transform.position = new Vector3( LinesObj.transform.position.x , Lines[ Lines.Count - 1 ].LineObj.transform.position.y - StepLineY , LinesObj.transform.position.z);
		} else
		{
 		  ChatLine.LineObj.transform.position = new Vector3( LinesObj.transform.position.x , LinesObj.transform.position.y , LinesObj.transform.position.z );
		}
		ChatLine.UpdateLine();
		Lines.Add( ChatLine );		
	}
    
	public MyChatLine Items( int AIndex )
	{
		return Lines[AIndex];
	}
	
	public int LinesCount()
	{
		return Lines.Count;
	}

	private void DoUpdate()
	{
		MyChatLine ChatLine;
		for ( int i = 0 ; i < LinesCount() ; i ++)
		{
		   ChatLine = Lines[i];
		   if ( i == 0)
		   {
		    // The first line snaps to the container's y and z but keeps its own x.
		    ChatLine.LineObj.transform.position = new Vector3( ChatLine.LineObj.transform.position.x , LinesObj.transform.position.y , LinesObj.transform.position.z);
		   } else
		   {
		     ChatLine.LineObj.transform.position = new Vector3( ChatLine.LineObj.transform.position.x , Lines[i -1].LineObj.transform.position.y - StepLineY, Lines[i - 1 ].LineObj.transform.position.z);		   
  	       }
		   ChatLine.DoUpdate();
		}
	}
    
	public void DeleteLine( int AIndex )
	{
		// An index at or above the count does nothing.
		if ( AIndex < LinesCount() )
		{
            var ChatLine = Lines[AIndex];
			ChatLine.Finalize();
			ChatLine = null;
			Lines[AIndex] = null;
			Lines.RemoveAt( AIndex );
			// Re-stacks the remaining lines so the gap left by the removed one closes.
			DoUpdate();
		}
	}
	
	public void ClearLine()
	{
	  for ( int i = 0 ; i < Lines.Count ; i ++)	
	  {
	    Lines[i].ClearLine();
		Lines[i].Finalize();
	    Lines[i] = null;
	  }
	  Lines.Clear();
	}
}
