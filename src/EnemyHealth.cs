/*
 * Adds amtHeal to currentHP and ignores amtAdded; any negative change sets OldManMad, and zero HP
 * or below destroys the object.
 */
using UnityEngine;

public class EnemyHealth : Health
{
    public int currentHP;
    public bool OldManMad;

    public override void ChangeHP(int amtHeal, int amtAdded)
    {
        currentHP += amtHeal;
        if (amtHeal < 0)
        {
            OldManMad = true;
        }
        if (currentHP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
