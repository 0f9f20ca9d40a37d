/*
 * Thin wrapper over a character's Animator. Run, Stand and Attack set the corriendo flag, and only
 * a Green character also toggles atacando: Run and Stand clear it, and Attack sets it.
 */
using UnityEngine;


public class Animaciones : MonoBehaviour
{
    private Animator animator;
    private Switcher.PlayerColor color;

    public void SetAnimator(Animator a, Switcher.PlayerColor _color)
    {
        animator = a;
        color = _color;
    }

    public void Run()
    {
        // Each method does nothing until SetAnimator has supplied an Animator.
        if (animator)
        {
            animator.SetBool("corriendo", true);
            if(color == Switcher.PlayerColor.Green)
                animator.SetBool("atacando", false);
        }
    }

    public void Stand()
    {
        if (animator)
        {
            animator.SetBool("corriendo", false);
            if(color == Switcher.PlayerColor.Green)
                animator.SetBool("atacando", false);
        }
    }

    public void Attack()
    {
        if (animator)
        {
            animator.SetBool("corriendo", false);
            if(color == Switcher.PlayerColor.Green)
                animator.SetBool("atacando", true);
        }
    }
}
