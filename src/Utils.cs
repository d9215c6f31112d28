using UnityEngine;

public class Utils
{
    /// <summary>
    /// The orthographic view of ACamera in world units: x is the left edge, y the top edge, width
    /// the right edge and height the bottom edge, so (x + width) / 2 is the centre.
    /// </summary>
    public static Rect GetCameraBounds(Camera ACamera)
    {
        Vector3 centre = ACamera.transform.position;
        float halfHeight = ACamera.orthographicSize;
        float halfWidth = halfHeight * ACamera.aspect;
        return new Rect(centre.x - halfWidth, centre.y + halfHeight, centre.x + halfWidth, centre.y - halfHeight);
    }

    public static float getGameObjectWidth(GameObject AObject)
    {
        return AObject.GetComponent<Renderer>().bounds.size.x;
    }

    public static float getGameObjectHeight(GameObject AObject)
    {
        return AObject.GetComponent<Renderer>().bounds.size.y;
    }

    public static float GetTextWidth(TextMesh AText)
    {
        return AText.GetComponent<Renderer>().bounds.size.x;
    }

    public static int MyCompareInt(int A, int B)
    {
        return A.CompareTo(B);
    }
}
