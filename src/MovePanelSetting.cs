/*
 * Toggles a panel with one button: each press fires the animator's Up trigger, then Down,
 * alternating, while the static ButtonLock is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MovePanelSetting : MonoBehaviour
{
    public Button UpDownPanelSettings;

    public static Animator Anim;
    /// <summary>
    /// Set and cleared by MoveUp on state enter and exit, so presses are ignored while that
    /// animation state plays.
    /// </summary>
    public static bool ButtonLock = false;
    public static bool bButtonState = false;

    void Start()
    {
        Anim = gameObject.GetComponent<Animator>();
        UpDownPanelSettings.onClick.AddListener(() => MovePanel());
    }
    void Update()
    {
    }

    public void MovePanel()
    {
        if (ButtonLock == true) 
        {
            return;
        }

        if (bButtonState == false)
        {
            Anim.SetTrigger("Up");
            bButtonState = true;
        }
        else
        {
            Anim.SetTrigger("Down");
            bButtonState = false;
        }
    }
}
