/*
 * Tells VideoPromoteManager filling is done whenever the animator leaves this state.
 */
using UnityEngine;

public class FillingVideoExitBehavior : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        VideoPromoteManager.FillingDone();
    }
}
