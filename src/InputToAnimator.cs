/*
 * Copies the raw Horizontal and Vertical axes into the Animator floats horizontal_input and
 * vertical_input every frame.
 */
using UnityEngine;

public class InputToAnimator : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        animator.SetFloat("horizontal_input", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("vertical_input", Input.GetAxisRaw("Vertical"));
    }
}
