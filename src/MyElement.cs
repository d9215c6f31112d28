/*
 * One piece of a chat line: either a sprite loaded from Resources by name or a TextMesh string,
 * each on its own ElementObj placed under the line's object. Initialize must run before
 * UpdateElement, which builds the visual from ElementType and ElementText. DoUpdate keeps the
 * element's height tied to its parent, and Finalize destroys its components and object.
 */
using System;
using UnityEngine;

public class MyElement : MonoBehaviour
{
	// List Of Elements:
	// 1) Image Data
	// 2) Text Data
	
	public string ElementText;
	public TElementType ElementType;
    public GameObject ElementObj;
    public GameObject ParentObj;
    
    private MyChatControl ChatControl;

    public Color ElementColor;
    public float DefaultLineHeight;

    /// <summary>
    /// Upward shift applied to images after they are lowered by half of DefaultLineHeight;
    /// MyChatLine reads it for the initial placement.
    /// </summary>
    public float iShiftTopImage = 0.04f;
    	
	public SpriteRenderer Spr;
	public TextMesh Txt;

	public void Initialize(GameObject AParentObj, MyChatControl AChatControl)
	{
		
		ElementObj = new GameObject("ElementObj");  
        ElementObj.transform.parent = AParentObj.transform;
        ParentObj = AParentObj;
        ChatControl = AChatControl;
	}
	
	public void Finalize()
	{
		if(Spr != null)
		{
			UnityEngine.Object.Destroy(Spr);
			Spr = null;
		}
		
		if(Txt != null)
		{
			UnityEngine.Object.Destroy(Txt);
			Txt = null;
		}
		
		UnityEngine.Object.Destroy(ElementObj);
		ElementObj = null;
		
		Resources.UnloadUnusedAssets();
	}
	
	public void DoUpdate()
	{
        // Follows the same vertical rule as MyChatLine.AddElement, so calling it after the line
        // moves keeps images and text where they were placed relative to the line.
        float V = ParentObj.transform.position.y;
        if (ElementType == TElementType.etImage)
            V = V - DefaultLineHeight / 2f + iShiftTopImage;

        ElementObj.transform.position = new Vector3(ElementObj.transform.position.x, V, ElementObj.transform.position.z);
	}
	
	public void UpdateElement()
	{
		if(ElementType == TElementType.etImage)
		{
            Sprite SprResource = Resources.Load(ElementText, typeof(Sprite)) as Sprite;
            if (SprResource != null)
            {
                Spr = ElementObj.AddComponent<SpriteRenderer>();
                Spr.transform.parent = ElementObj.transform;

                Spr.sprite = SprResource;
                Spr.sortingOrder = 1;
            }
            else
            {
                // When the sprite is missing, the element becomes text showing the original tag,
                // so 'smile' becomes '<smile>', and it falls through to the text branch below.
                ElementType = TElementType.etText;
                ElementText = "<" + ElementText + ">";
            }
		}
		
		// Uses the same font, character size and font size that MyChatLine measures its line
		// height with.
		if(ElementType == TElementType.etText)
		{
            Txt = ElementObj.AddComponent<TextMesh>();
            Txt.transform.parent = ElementObj.transform;
            Txt.font = ChatControl.FontChat;
            Txt.text = ElementText;
            Txt.characterSize = 0.08f;
            Txt.fontSize = 30;
            Txt.color = ElementColor;

            MeshRenderer MR = ElementObj.GetComponentInChildren<MeshRenderer>();
            MR.material = Txt.font.material;
            MR.sortingOrder = 1;
		}
	}
}
