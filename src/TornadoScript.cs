/*
 * Moves the tornado right at 18 units per second and plays its sound on spawn unless SFX is muted.
 * Enemies it touches give one score point and are sent Kill. An object tagged Mofti is sent
 * HitToBullet seven times instead.
 */
using UnityEngine;

/// <summary>
/// This script in tornado magic objects.
/// </summary>
public class TornadoScript : MonoBehaviour
{
    //Variable for speed
    private int moveSpeed = 18;
    private AudioSource audioSourceComponent;

    private void Start()
    {
        audioSourceComponent = GetComponent<AudioSource>();
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            audioSourceComponent.Play();
        }
        
    }

    private void Update()
    {
        //Move magic object to right
        transform.position += new Vector3(moveSpeed * Time.deltaTime, 0);

        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" || other.tag == "DogEnemy")
        {
            GameManagerScript.scoreManagerScript.AddScore(1);
            //Kill enemy
            other.gameObject.SendMessage("Kill", true);
        }
        else if (other.tag == "Mofti")
        {
            // A single contact counts as seven bullet hits on the Mofti object.
            for (int i = 0; i < 7; i++)
            {
                if (other != null)
                {
                    other.gameObject.SendMessage("HitToBullet");
                }
                
            }
        }
    }
}
