using UnityEngine;

public class MoveUp : StateMachineBehaviour
{
    /// <summary>
    /// Blocks MovePanel from firing a new trigger while this state plays.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovePanelSetting.ButtonLock = true;
    }

    /// <summary>
    /// Releases the lock when the state has played and is left; OnStateMove would run every frame
    /// from the start and let presses through during the animation.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovePanelSetting.ButtonLock = false;
    }
}
