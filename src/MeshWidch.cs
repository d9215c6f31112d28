/*
 * Cuts a string from the end, one character at a time, until its width on a scratch TextMesh
 * styled like a reference TextMesh fits within a maximum.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MeshWidch : MonoBehaviour
{
    public static String getName(String startName, float MaxWidch, TextMesh OrigTexMesh, TextMesh TmpTextMesh)
    {
        float Length = 0.0f;

        TmpTextMesh.font = OrigTexMesh.font;
        TmpTextMesh.offsetZ = OrigTexMesh.offsetZ;
        TmpTextMesh.characterSize = OrigTexMesh.characterSize;
        TmpTextMesh.lineSpacing = OrigTexMesh.lineSpacing;
        TmpTextMesh.tabSize = OrigTexMesh.tabSize;
        TmpTextMesh.fontSize = OrigTexMesh.fontSize;
        TmpTextMesh.text = startName;

        Length = Utils.GetTextWidth(TmpTextMesh);

        // Example: with MaxWidch 1.0 and "Alexander" measuring 1.2, it tries "Alexande", "Alexand"
        // and so on, and returns the first that measures 1.0 or less.
        while (Length > MaxWidch)
        {
            startName = startName.Remove(startName.Length - 1);
            TmpTextMesh.text = startName;
            Length = Utils.GetTextWidth(TmpTextMesh);
        }
        return startName;
    }
}
