using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MeshWidch : MonoBehaviour
{
    /// <summary>
    /// Cuts startName one trailing character at a time until its width in TmpTextMesh is no more
    /// than MaxWidch. Returns the longest prefix that fits.
    /// </summary>
    public static String getName(String startName, float MaxWidch, TextMesh OrigTexMesh, TextMesh TmpTextMesh)
    {
        float Length = 0.0f;

        // Copy every font setting from OrigTexMesh first, so the width measured here matches how
        // OrigTexMesh would draw the text.
        TmpTextMesh.GetComponent<TextMesh>().font = OrigTexMesh.font;
        TmpTextMesh.GetComponent<TextMesh>().offsetZ = OrigTexMesh.offsetZ;
        TmpTextMesh.GetComponent<TextMesh>().characterSize = OrigTexMesh.characterSize;
        TmpTextMesh.GetComponent<TextMesh>().lineSpacing = OrigTexMesh.lineSpacing;
        TmpTextMesh.GetComponent<TextMesh>().tabSize = OrigTexMesh.tabSize;
        TmpTextMesh.GetComponent<TextMesh>().fontSize = OrigTexMesh.fontSize;
        TmpTextMesh.GetComponent<TextMesh>().text = startName;

        Length = Utils.GetTextWidth(TmpTextMesh);

        while (Length > MaxWidch)
        {
            startName = startName.Remove(startName.Length - 1);
            TmpTextMesh.GetComponent<TextMesh>().text = startName;
            Length = Utils.GetTextWidth(TmpTextMesh);
        }
        return startName;
    }
}
