/*
 * Passes the shared static fill speed to this object's Animator as the "speedFill" float each time
 * the component is enabled, and sets the Animator's "doneAppear" bool when FinishAppear is called
 * or finishAppear is set to true.
 */
using UnityEngine;

public class FillVideoComponent : MonoBehaviour
{
    public static float _speedFill = 1.0f;
    Animator     animator;

    public bool finishAppear {
        get {
            return false;
        }
        set {
            if(value)
            FinishAppear();
        }
    }

    void OnEnable()
    {
        // The Animator is fetched here, so FinishAppear and the finishAppear setter only work
        // after the first OnEnable. A change to _speedFill reaches this object only on its next
        // enable.
        animator    = GetComponent<Animator>();
        animator.SetFloat("speedFill", _speedFill);
    }

    public void FinishAppear()
    {
        animator.SetBool("doneAppear",true);
    }
}
