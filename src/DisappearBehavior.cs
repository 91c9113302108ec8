using UnityEngine;

public class DisAppearBehavior : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Removes the whole object once the animation state exits.
        Object.Destroy(animator.gameObject);
    }
}
