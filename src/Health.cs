/*
 * Base type that lets callers change an object's HP without knowing its concrete health class.
 */
using UnityEngine;

public abstract class Health : MonoBehaviour
{
    public abstract void ChangeHP(int amtHeal, int amtAdded);
}
