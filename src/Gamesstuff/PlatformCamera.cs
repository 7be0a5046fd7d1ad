/*
 * Keeps the camera at the hero's x and 2 units above its y each frame. It also stages a fall:
 * first the jump clip and a one-time sound, then the die clip, then the dead scene.
 */
using UnityEngine;


[System.Serializable]
public class PlatformCamera : MonoBehaviour
{
    public Transform Hero;
    public Transform Skeleton;
    public Transform Skeleton2;
    public AudioClip dieSound;
    bool dieSoundPlayed;

    public virtual void  Update()
    {

        transform.position = new Vector3(Hero.position.x, transform.position.y, transform.position.z);

        transform.position = new Vector3(transform.position.x, Hero.position.y + 2, transform.position.z);

        // Between -10 and -100 the jump clip is requested every frame; the flag limits the sound
        // to one play per scene load, since nothing here clears it.
        if (Hero.position.y < -10.0F && Hero.position.y > -100.0F)
        {
            Hero.animation.Play("jump");
            //play the falling animation and the die sound, once
            if (!dieSoundPlayed)
                audio.PlayOneShot(dieSound);
            dieSoundPlayed = true;
        }

        if (Hero.position.y < -100.0F)
        {
            Hero.animation.Play("die");
        }

        if (Hero.position.y < - 200.0F)
        {
            Application.LoadLevel("dead");
            //game over
        }

        //cutscene animation
        Skeleton.animation.Play("dance");
        // Both skeletons are told to play their clips every frame.
        Skeleton2.animation.Play("attack");
    }

    public virtual void  OnGUI()
    {
    }
}
