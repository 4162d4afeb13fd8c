/*
 * Tracks the player's hit points. Any trigger or collision with an object tagged Enemy or
 * Projectile costs one point, and the heart images are redrawn from currentHP and maxHP every
 * frame. A hit sets the static canTakeDamage flag to false, and Flash sets it back to true once
 * the flashes end, so hits in between are ignored. At zero HP or below, StopMoveOnDeath disables
 * movement, collision and animation, tints the sprite and waits three seconds. It then loads scene
 * 2 if isCustom is set, otherwise scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

///<summary>
///This script manages the players hearts along with damage and flashing colors to make it fun!
///</summary>

public class PlayerHealth : Health
{
    public int maxHP = 6;
    public Camera cam;
    private Rigidbody rb;
    public float flashDuration = 0.25f;
    public int numFlashes = 5;
    private SpriteRenderer LinkSprite;
    public bool god_mode;
    public int currentHP;
    /// <summary>
    /// Static, so every PlayerHealth shares one value; Start resets it to true.
    /// </summary>
    public static bool canTakeDamage;
    public Image[] hearts;
    public Sprite FullHeart;
    public Sprite HalfHeart;
    public Sprite EmptyHeart;
    public Color flashingColor;
    public Color regularColor;
    public AudioClip takeDamageSound;
    public AudioClip deathMusic;
    public bool isCustom = false;
    public Color deadColor;

    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        LinkSprite = GetComponent<SpriteRenderer>();
        currentHP = maxHP;
        canTakeDamage = true;
        god_mode = false;
    }

    void Update ()
    {
        showHearts();
        // The !god_mode test means the 1 key only ever turns god mode on; a second press does
        // nothing.
        if(Input.GetKeyDown(KeyCode.Alpha1) && !god_mode){
            god_mode = !god_mode;
            maxHP = 12;
            currentHP = 12;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        GameObject obj = other.gameObject;
        if(obj.tag == "Enemy" || obj.tag == "Projectile")
        {
            takeDamage(1);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        GameObject obj = other.gameObject;
        if(obj.tag == "Enemy" || obj.tag == "Projectile")
        {
            takeDamage(1);
        }
    }

    void showHearts ()
    {
        for(int i = 0; i < hearts.Length; i++)
        {
            // Each heart holds two HP. With currentHP 5, currentHP/2 is 2, so hearts 0 and 1 are
            // full and the rest empty before the half-heart step.
            if(i < currentHP/2)
            {
                hearts[i].sprite = FullHeart;
            }
            else
            {
                hearts[i].sprite = EmptyHeart;
            }
            // Runs on every pass of the loop and writes the heart at index currentHP/2, so with
            // currentHP 5 heart 2 ends up half.
            if(currentHP % 2 == 1)
            {
                hearts[currentHP/2].sprite = HalfHeart;
            }
            // Only maxHP/2 hearts are shown; maxHP 6 enables hearts 0 to 2.
            if(i < maxHP/2)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Both amounts are added as given, so a negative amtHeal lowers currentHP and currentHP is not
    /// limited to maxHP here.
    /// </summary>
    public override void ChangeHP(int amtHeal, int amtAdded)
    {
        currentHP += amtHeal;
        maxHP += amtAdded;
        
    }

    public void takeDamage (int dmgamt)
    {
        if (canTakeDamage && !god_mode)
        {
            currentHP -= dmgamt;
            // Flash sets this back to true but StopMoveOnDeath does not, so after death no further
            // damage is taken.
            canTakeDamage = false;
            if(currentHP<=0)
            {
                StartCoroutine(StopMoveOnDeath());
            }
            else
            {
                StartCoroutine(Flash());
            }
            AudioSource.PlayClipAtPoint(takeDamageSound, Camera.main.transform.position);
        }
    }

    private IEnumerator StopMoveOnDeath()
    {
        GetComponent<ArrowKeyMovement>().enabled = false;
        rb.isKinematic = true;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<InputToAnimator>().enabled = false;

        AudioSource.PlayClipAtPoint(deathMusic, Camera.main.transform.position);
        GetComponent<SpriteRenderer>().color = deadColor;
        yield return new WaitForSeconds(3f);

        if(isCustom == true){
            SceneManager.LoadScene(2);
        }
        else {
            SceneManager.LoadScene(1);
        }
    }

    private IEnumerator Flash()
    {
        for(int count = 0; count < numFlashes; count++)
        {
            LinkSprite.color = flashingColor;
            yield return new WaitForSeconds(flashDuration);

            LinkSprite.color = regularColor;
            yield return new WaitForSeconds(flashDuration);
        }
        canTakeDamage = true;
    }
}
