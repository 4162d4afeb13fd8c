using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rams along whichever of its four local axes has the player as the first thing hit within 100
/// units, then backs off the same distance.
/// </summary>
public class RamIntoTarget : MonoBehaviour
{
    private float returnSlow = 0.5f;
    private float ramSpeed = 5f;
    private float ramTimeHorizontal = 1f;
    private float ramTimeVertical = .5f;
    private bool alreadyMoving;
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        RamAtPlayer();
    }

    void RamAtPlayer()
    {
        // alreadyMoving stays true until a ram coroutine has fully returned, so rams never
        // overlap.
        if (!alreadyMoving)
        {
            RaycastHit hit;
            // Raycast reports only the first collider, so anything between the enemy and the
            // player blocks the ram.
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, 1, 0)), out hit, 100))
            {
                if (hit.transform.CompareTag("Player"))
                {
                    alreadyMoving = true;
                    StartCoroutine(ramTimingUpDown(1));
                }
            }
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, -1, 0)), out hit, 100))
            {
                if (hit.transform.CompareTag("Player"))
                {
                    alreadyMoving = true;
                    StartCoroutine(ramTimingUpDown(-1));
                }
            }
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(1, 0, 0)), out hit, 100))
            {
                if (hit.transform.CompareTag("Player"))
                {
                    alreadyMoving = true;
                    StartCoroutine(ramTimingRL(1));
                }
            }
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(-1, 0, 0)), out hit, 100))
            {
                if (hit.transform.CompareTag("Player"))
                {
                    alreadyMoving = true;
                    StartCoroutine(ramTimingRL(-1));
                }
            }
        }
    }

    /// <summary>
    /// Going back at returnSlow speed for ramTime/returnSlow seconds cancels the outward move.
    /// Vertically that is 5 * 0.5 = 2.5 units out and 2.5 * 1 = 2.5 units back.
    /// </summary>
    IEnumerator ramTimingUpDown(float y)
    {
        //Multiply rb velocity by y axis
        rb.velocity = new Vector3(0, y * ramSpeed, 0);
        //Ram up for the time period
        yield return new WaitForSeconds(ramTimeVertical);
        //Return down for a set period during 1/returnSlow seconds
        rb.velocity = new Vector3(0, -y * ramSpeed * returnSlow, 0);
        //Wait to return to original position
        yield return new WaitForSeconds(ramTimeVertical / (returnSlow));
        //Stop our object from moving
        rb.velocity = new Vector3(0, 0, 0);
        //Our object can resume the process of moving!
        alreadyMoving = false;
    }

    /// <summary>
    /// Horizontally that is 5 * 1 = 5 units out and 2.5 * 2 = 5 units back.
    /// </summary>
    IEnumerator ramTimingRL(float x)
    {
        //Multiply rb velocity by x axis
        rb.velocity = new Vector3(x * ramSpeed, 0, 0);
        //Ram sideways for the time period
        yield return new WaitForSeconds(ramTimeHorizontal);
        //Return back for a set period during 1/returnSlow seconds
        rb.velocity = new Vector3(-x * ramSpeed * returnSlow, 0, 0);
        //Wait to return to original position
        yield return new WaitForSeconds(ramTimeHorizontal / (returnSlow));
        //Stop our object from moving
        rb.velocity = new Vector3(0, 0, 0);
        //Our object can resume the process of moving!
        alreadyMoving = false;
    }
}
