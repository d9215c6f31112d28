/*
 * At start, places this header from the statistic camera's bounds. X is half of bounds.x plus
 * width, y is bounds.y plus half the object's height minus 2.67, and z is 94.4.
 */
using UnityEngine;

public class HeaderPosition : MonoBehaviour
{
    private float StartX;
    private float StartY;
    private float iLineHeight = 0;
    private float iShiftY = 2.67f;

    private void Start()
    {
        Rect Bounds = Utils.GetCameraBounds(MainScript.CameraStatistic);
        iLineHeight = Utils.getGameObjectHeight(gameObject);

        StartX = (Bounds.x + Bounds.width) / 2;
        StartY = Bounds.y + iLineHeight / 2 - iShiftY;

        gameObject.transform.position = new Vector3(StartX, StartY, 94.4f);
    }
}
