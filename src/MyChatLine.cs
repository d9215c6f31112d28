/*
 * Builds one horizontal chat line from a markup string. UpdateLine scans FullTextLine for tokens
 * and passes each image or text token to AddElement. AddElement creates a MyElement, places it
 * right of the previous one, and keeps it only while the running width stays under
 * ChatControl.Width. UpdateLine then shifts LineObj to centre the result. Initialize must run
 * first, because it creates LineObj and the element list and measures the line height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyChatLine : MonoBehaviour
{
	// List Of Lines:
	// 1) Text Text
	// 2) Image

    private List<MyElement> ElementList;
    public string FullTextLine;
    public GameObject LineObj;

    float TotalWidth;
    public Color LineColor;

    private MyChatControl ChatControl;
    private GameObject ParentLines;
    /// <summary>
    /// Height of a sample text, measured once by DetectDefaultLineHeight; images are lowered by
    /// half of it.
    /// </summary>
    private float DefaultLineHeight;

    /// <summary>
    /// Measures line height with a temporary TextMesh that uses the same font, character size and
    /// font size as MyElement's text, so the value matches real text; ChatControl must already be
    /// set.
    /// </summary>
    private void DetectDefaultLineHeight()
    {
        GameObject LocalObj = new GameObject("TempGameObject");
        TextMesh Txt = LocalObj.AddComponent<TextMesh>();
        Txt.transform.parent = LocalObj.transform;
        Txt.font = ChatControl.FontChat;
        Txt.text = "Yy";
        Txt.characterSize = 0.08f;
        Txt.fontSize = 30;
        // Alpha 0 keeps the measuring sample invisible until it is destroyed.
        Color LColor = new Color32(1, 1, 1, 0);
        Txt.color = LColor;

        MeshRenderer MR = LocalObj.GetComponentInChildren<MeshRenderer>();
        MR.material = Txt.font.material;
        
        // The sample's height serves as the line height for placing images.
        DefaultLineHeight = MR.bounds.size.y;
        UnityEngine.Object.Destroy(Txt);
        Txt = null;

        UnityEngine.Object.Destroy(LocalObj);
        LocalObj = null;
    }
    
    public void Initialize(GameObject AParentObj, MyChatControl AChatControl)
	{
		ElementList = new List<MyElement>();
        LineObj = new GameObject("LineObj");  
        LineObj.transform.parent = AParentObj.transform; 

        TotalWidth = 0;
        ChatControl = AChatControl;
        ParentLines = AParentObj;

        DetectDefaultLineHeight();
	}
	
    public void Finalize()
    {
    	ClearLine();

    	UnityEngine.Object.Destroy(LineObj);
    	LineObj = null;
    }

    public void ClearLine()
    {
        for (int i = 0; i < ElementList.Count; i++)
        {
        	ElementList[i].Finalize();
        	ElementList[i] = null;
        }
        ElementList.Clear();
    }

    /// <summary>
    /// Empty text, as from '##' or '&lt;&gt;', adds nothing. The type checks below run after
    /// UpdateElement, which turns an image whose sprite is missing into text, so such an element is
    /// measured and placed as text.
    /// </summary>
    private void AddElement(string AElementText, TElementType AElementType, Color32 AElementColor)
    {
        if (AElementText != String.Empty)
        {
            float LeftOffset = 0.0f;
            float LastX = 0.0f;
            float LastZ = 0.0f;
            float LastWidth = 0.0f;
            float ElementBeside = 0.1f;

            float V = LineObj.transform.position.y;

            MyElement LocalElement = new MyElement();
            LocalElement.Initialize(LineObj, ChatControl);
            LocalElement.ElementText = AElementText;
            LocalElement.ElementType = AElementType;
            LocalElement.ElementColor = AElementColor;
            LocalElement.DefaultLineHeight = this.DefaultLineHeight;
            LocalElement.UpdateElement();

            LeftOffset = 0.0f;
            if (LocalElement.ElementType == TElementType.etImage)
            {
                LeftOffset = (Utils.getGameObjectWidth(LocalElement.ElementObj) / 2);
                // Images sit lower than text: half a line height down, then raised by
                // iShiftTopImage; MyElement.DoUpdate repeats this rule.
                V = V - DefaultLineHeight / 2f + LocalElement.iShiftTopImage;
                TotalWidth = TotalWidth + Utils.getGameObjectWidth(LocalElement.ElementObj) + ElementBeside;
            }
            else if (LocalElement.ElementType == TElementType.etText)
            {
                LeftOffset = 0;
                TotalWidth = TotalWidth + Utils.GetTextWidth(LocalElement.Txt);
            }

            if (ElementList.Count != 0)
            {
                MyElement LastLocalElement = ElementList[ElementList.Count - 1];
                if (LastLocalElement.ElementType == TElementType.etImage)
                {
                    LastX = LastLocalElement.ElementObj.transform.position.x + ElementBeside;
                    LastZ = LastLocalElement.ElementObj.transform.position.z;
                    LastWidth = (Utils.getGameObjectWidth(LastLocalElement.ElementObj) / 2);
                }
                else if (LastLocalElement.ElementType == TElementType.etText)
                {
                    LastX = LastLocalElement.ElementObj.transform.position.x + ElementBeside;
                    LastZ = LastLocalElement.ElementObj.transform.position.z;
                    LastWidth = Utils.GetTextWidth(LastLocalElement.Txt);
                }

                // Example: a previous image at x 1.0 and 0.4 wide gives 1.0 + 0.1 + 0.2, so a text
                // element after it, which adds no offset, lands at x 1.3.
                LocalElement.ElementObj.transform.position = new Vector3(LastX + LastWidth + LeftOffset, V, LastZ);
            }
            else
            {
                // The first element starts at the line origin; UpdateLine shifts the whole line
                // afterwards.
                LocalElement.ElementObj.transform.position = new Vector3(LineObj.transform.position.x, V, LineObj.transform.position.z);
            }

            // TotalWidth already includes this element and never shrinks within one UpdateLine, so
            // once the limit is reached every later element is also dropped.
            if (TotalWidth < ChatControl.Width)
            {
                ElementList.Add(LocalElement);
            }
            else
            {
                LocalElement.Finalize();
                LocalElement = null;
            }
        }
    }

    /// <summary>
    /// Rebuilds the line. '&lt;name&gt;' loads an image, '[r,g,b]' sets the colour for the elements
    /// that follow, and '#text#' adds text; characters outside tokens are skipped, and an unclosed
    /// token at the end is dropped. Example: '[255,0,0]#Hi#&lt;smile&gt;' gives red text Hi
    /// followed by the sprite smile.
    /// </summary>
    public void UpdateLine()
    {
        ClearLine();
        TotalWidth = 0;

        TElementType ParserType = TElementType.etNone;
        // The colour starts white on each rebuild and carries over between elements until the next
        // colour token.
        Color32 LastColor = new Color32(255, 255, 255, 255);

        if (FullTextLine.Length > 0)
        {
            int StartParser = 0;
            int LastIndex = -1;

            for (int i = 0; i < FullTextLine.Length; i++)
            {
                string LocalText;

                if (ParserType == TElementType.etNone)
                {
                    if (FullTextLine[i] == '<')
                        ParserType = TElementType.etImage;
                    else if (FullTextLine[i] == '[')
                        ParserType = TElementType.etColor;
                    else if (FullTextLine[i] == '#')
                        ParserType = TElementType.etText;

                    if (ParserType != TElementType.etNone)
                    {
                        StartParser = i + 1;
                    }
                }
                else
                {
                    LastIndex = i;
                    // Runs from just after the opening character up to, but not including, the
                    // current one; on the closing character this is the whole token body.
                    LocalText = FullTextLine.Substring(StartParser, LastIndex - StartParser);

                    bool Detected = false;

                    // Inside a token only its own closing character ends it, so '<a#b>' yields the
                    // image name 'a#b'.
                    if (ParserType == TElementType.etImage && FullTextLine[i] == '>')
                        Detected = true;
                    else if (ParserType == TElementType.etColor && FullTextLine[i] == ']')
                        Detected = true;
                    else if (ParserType == TElementType.etText && FullTextLine[i] == '#')
                        Detected = true;

                    if (Detected)
                    {
                        if (ParserType == TElementType.etColor)
                        {
                            char[] delimiter = { ',' };
                        
                            byte R = 255;
                            byte G = 255;
                            byte B = 255;

                            // Missing parts keep 255; a part that fails to parse becomes 0,
                            // because TryParse writes 0 on failure. Example: '[200,x]' gives (200,
                            // 0, 255).
                            string[] LocalTextSplit = LocalText.Split(delimiter);
                            if (LocalTextSplit.Length >= 1)
                                Byte.TryParse(LocalTextSplit[0], out R);
                            if (LocalTextSplit.Length >= 2)
                                Byte.TryParse(LocalTextSplit[1], out G);
                            if (LocalTextSplit.Length >= 3)
                                Byte.TryParse(LocalTextSplit[2], out B);

                            LastColor = new Color32(R, G, B, 255);
                        }
                        else
                            AddElement(LocalText, ParserType, LastColor);

                        ParserType = TElementType.etNone;
                    }
                }
            }

            // Example: a chat width of 10 and a TotalWidth of 4 put LineObj at parent x + 3 - 5 =
            // parent x - 2, so the line spans parent x - 2 to + 2; the elements move with LineObj
            // because they are its children.
            if (TotalWidth < ChatControl.Width)
            {
                LineObj.transform.position = new Vector3(ParentLines.transform.position.x + (ChatControl.Width - TotalWidth) / 2 - ChatControl.Width / 2, LineObj.transform.position.y, LineObj.transform.position.z);
            }
            else
            {
                // When the line is full, it starts 0.2 inside the left edge instead of being
                // centred.
                LineObj.transform.position = new Vector3(ParentLines.transform.position.x - ChatControl.Width / 2 + 0.2f, LineObj.transform.position.y, LineObj.transform.position.z);
            }

        }
    }

    /// <summary>
    /// Call after LineObj moves vertically; each element re-reads the line's y.
    /// </summary>
    public void DoUpdate()
    {
        for (int i = 0; i < ElementCount(); i++)
        {
            MyElement ME = ElementList[i];
            ME.DoUpdate();
        }
    }

    public MyElement Items(int AIndex)
	{
		return ElementList[AIndex];
	}

	public int ElementCount()
	{
		return ElementList.Count;
	}
}
