/*
 * Freeze(time) disables the object's Movement and zeroes its Rigidbody velocity, then re-enables
 * movement after time seconds; both components must be present.
 */
using System.Collections;
using UnityEngine;

public class IsFreezable : MonoBehaviour
{
    public void Freeze(float time)
    {
        StartCoroutine(Frozen(time));
    }

    private IEnumerator Frozen(float time)
    {
        Movement movement = GetComponent<Movement>();
        movement.enabled = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        yield return new WaitForSeconds(time);
        movement.enabled = true;
    }
}
