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
    /// Releases the lock once Unity calls OnStateMove for this state.
    /// </summary>
    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MovePanelSetting.ButtonLock = false;
    }
}
