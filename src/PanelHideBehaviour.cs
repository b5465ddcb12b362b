/*
 * Runs on an animator state and, once the state reaches its end, calls DidHide on the Panel of the
 * same object.
 */
using UnityEngine;

public class PanelHideBehaviour : StateMachineBehaviour
{
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        // normalizedTime stays at 1 or above after the end, so DidHide is called on every update
        // while the state remains.
        if (stateInfo.normalizedTime >= 1f)
		{
			Panel panel =  animator.GetComponent<Panel>();

            if (panel != null)
            {
                panel.DidHide();
            }
            else
            {
                Debug.LogError("No Panel found on gameObject");
            }
		}
	}
}
