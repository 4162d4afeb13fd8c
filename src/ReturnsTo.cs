/*
 * Brings a thrown item back to its thrower. It flies freely until return_time seconds pass or it
 * hits a wall, door, weapon or its target, then accelerates toward the player each frame, capped
 * at max_speed. Within half a unit of a player with WeaponUse, it marks that player attacking,
 * hides its sprite and calls Catch after 0.2 seconds to reset the item. For a player without
 * WeaponUse, ResetItem runs at once. Hits freeze any IsFreezable target, and an enemy-thrown item
 * deals two damage to the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Throwable))]
public class ReturnsTo : MonoBehaviour
{
    public float max_speed = 8;
    public float return_acc = 1;
    public float return_dist = 6;
    public float return_time = 1;
    public float rotation_speed = 90;
    public float time_freeze = 2;
    private Rigidbody rb;
    private Throwable throwable;
    private Vector3 prev_loc;
    public AudioClip boomerang_sound;
    private GameObject player;
    private bool initial_fire;
    private bool hit_wall;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        throwable = GetComponent<Throwable>();
        // The player is read from Throwable here, so Throwable must already hold it when Start
        // runs.
        player = throwable.player;
        prev_loc = player.transform.position;
        Invoke("ReturnItem", return_time);
        initial_fire = true;

        if(boomerang_sound)
        {
            StartCoroutine(PlaySounds());
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, rotation_speed * Time.deltaTime);
        if(!initial_fire || hit_wall)
        {
            Vector3 direction = (player.transform.position - transform.position).normalized;
            // return_acc is added once per frame, without Time.deltaTime, before the speed cap is
            // applied.
            rb.velocity += direction * return_acc;
            if(rb.velocity.magnitude > max_speed)
            {
                rb.velocity = rb.velocity.normalized* max_speed;
            }
        }
        if((player.transform.position - transform.position).magnitude < .5)
        {
            if(player.GetComponent<WeaponUse>() != null)
            {
                player.GetComponent<WeaponUse>().attacking = true;
                GetComponent<SpriteRenderer>().enabled = false;
                Invoke("Catch", .2f);
            }
            else
            {
                throwable.ResetItem();
            }
        }
        prev_loc = transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
         // The target tag depends on the owner: an enemy's item stops on Player, anyone else's on
         // Enemy. Contains matches any tag with Door in it.
         if(other.transform.tag == "Wall" || other.transform.tag == (throwable.is_enemy == true? "Player" : "Enemy") || other.transform.tag.Contains("Door") || other.transform.tag == "Weapon")
         {
             // Setting hit_wall starts the homing in Update at once, before the return_time timer
             // fires.
             hit_wall = true;
             rb.velocity = Vector3.zero;
             if(other.gameObject.GetComponent<IsFreezable>() != null)
             {
                 other.gameObject.GetComponent<IsFreezable>().Freeze(time_freeze);
             }
             if(throwable.is_enemy == true && other.transform.tag == "Player")
             {
                 other.gameObject.GetComponent<PlayerHealth>().takeDamage(2);
             }
         }
    }

    void ReturnItem()
    {
        // Runs return_time seconds after Start; from then on initial_fire alone keeps the item
        // homing, whatever hit_wall holds.
        initial_fire = false;
        hit_wall = false;
    }

    void Catch()
    {
        if(player.GetComponent<WeaponUse>() != null)
        {
            player.GetComponent<WeaponUse>().attacking = false;
            throwable.ResetItem();
        }
    }

    IEnumerator PlaySounds() {
        // Plays the clip every 0.2 seconds for as long as the coroutine runs.
        while (true)
        {
            AudioSource.PlayClipAtPoint(boomerang_sound, Camera.main.transform.position);
            yield return new WaitForSeconds(.2f);
        }
    }
}
