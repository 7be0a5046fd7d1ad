/*
 * Drives a player character in a Unity scene. Each physics step starts three coroutines that read
 * the touch pads, the Horizontal axis and the Jump button to turn, move and launch the character.
 * OnGUI records the current scene under the lastlevel preference and offers restart and reset
 * buttons. All jumps share the nextJump timestamp, which limits launches to one per second.
 * Collisions with named finish objects load scenes by build index, skeleton contacts trigger dance
 * or die clips, and all animation changes go through PlayAnimation and CheckForIdle.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class CharacterMove : MonoBehaviour
{
    /// <summary>
    /// Pad read by MoveHeroBack: a held finger turns the character to yaw 90 and moves it, and with
    /// two touches down it triggers a jump there.
    /// </summary>
    public Joystick moveTouchPad;
    /// <summary>
    /// Pad read by MoveHero, which turns the character to yaw -90 instead.
    /// </summary>
    public Joystick moveBackTouchPad;
    /// <summary>
    /// Game time before which no new jump may start; every jump sets it one second ahead, so a jump
    /// at 5.0 s blocks others until after 6.0 s. It starts at zero, so the first jump is allowed at
    /// once.
    /// </summary>
    float nextJump;

    public virtual void  OnGUI()
    {

        // Runs on every GUI event, so lastlevel names the last of these six scenes that was open,
        // and GameDie reloads from it; any other scene leaves the stored value unchanged.
        if (Application.loadedLevelName == "level1")
            PlayerPrefs.SetString("lastlevel", "level1");

        if (Application.loadedLevelName == "level2")
            PlayerPrefs.SetString("lastlevel", "level2");

        if (Application.loadedLevelName == "level3")
            PlayerPrefs.SetString("lastlevel", "level3");

        if (Application.loadedLevelName == "level4")
            PlayerPrefs.SetString("lastlevel", "level4");

        if (Application.loadedLevelName == "level5")
            PlayerPrefs.SetString("lastlevel", "level5");

        if (Application.loadedLevelName == "level6")
            PlayerPrefs.SetString("lastlevel", "level6");

        // Always restarts from the scene named level1, whatever scene is current.
        if (GUI.Button(new Rect(30, 30, 160, 25), "S T A R T  O V E R"))
        {
            Application.LoadLevel("level1");
        }

        if (GUI.Button(new Rect(200, 30, 160, 25), "R E S E T  L E V E L"))
        {

            // Only the six listed scenes can be reset; in any other scene this button does
            // nothing.
            if (Application.loadedLevelName == "level1")
            {
                Application.LoadLevel("level1");
                PlayerPrefs.SetString("lastlevel", "level1");
            }

            if (Application.loadedLevelName == "level2")
            {
                Application.LoadLevel("level2");
                PlayerPrefs.SetString("lastlevel", "level2");
            }

            if (Application.loadedLevelName == "level3")
            {
                Application.LoadLevel("level3");
                PlayerPrefs.SetString("lastlevel", "level3");
            }

            if (Application.loadedLevelName == "level4")
            {
                Application.LoadLevel("level4");
                PlayerPrefs.SetString("lastlevel", "level4");
            }

            if (Application.loadedLevelName == "level5")
            {
                Application.LoadLevel("level5");
                PlayerPrefs.SetString("lastlevel", "level5");
            }

            if (Application.loadedLevelName == "level6")
            {
                Application.LoadLevel("level6");
                PlayerPrefs.SetString("lastlevel", "level6");
            }
        }

        // Shows the current scene name below the buttons.
        GUI.Label(new Rect(30, 65, 100, 25), Application.loadedLevelName);

    }

    public virtual void  FixedUpdate()
    {
        // Each coroutine runs synchronously up to its first yield, so most branches finish inside
        // this call; only the jump branches pause, resuming 0.7 s later to play idle while later
        // steps keep starting new coroutines.
        StartCoroutine(MoveHeroBack());
        StartCoroutine(MoveHero());
        StartCoroutine(JumpHero());
    }

    public virtual void  PlayAnimation(string AnimName)
    {
        //only cross-fade if the animation is not already playing
        if (!animation.IsPlaying(AnimName))
        {
            // Fades in over 0.3 s and starts at once instead of waiting behind queued clips.
            animation.CrossFadeQueued(AnimName, 0.3F, QueueMode.PlayNow);
        }
    }

    public virtual void  CheckForIdle()
    {

        // Touch count alone decides the state: any finger on screen forces run, even one that is
        // not on a pad.
        if (Input.touchCount == 0)
        {
            //if the animation is run we are not moving and can switch 
            if (animation.IsPlaying("run"))
            {
                PlayAnimation("idle");
            }
        
            //if we are not playing an animation at all play the idle animation
            if (!animation.isPlaying)
            {
                // Plays idle without a fade when nothing is playing, such as after a one-shot clip
                // like jump has ended.
                animation.Play("idle");
            }
        }

        else
        {
            //play the running animation
            animation.Play("run");
        }

    }

    public virtual IEnumerator MoveHero()
    {

        //touch screen
        if (Input.touchCount == 1)
        {
            // With one touch and this pad held, the character faces yaw -90 and moves along its
            // own forward axis at 1.25 × 3.5 = 4.375 units per second; deltaTime here is the fixed
            // timestep, so 0.02 s moves it about 0.0875 units.
            if (moveBackTouchPad.IsFingerDown())
            {
                //turn the hero
                if (moveBackTouchPad.IsFingerDown())
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, -90, transform.eulerAngles.z);
                }

                transform.Translate(Vector3.forward * Mathf.Abs(1.25F) * Time.deltaTime * 3.5F);
            }

            else
            {
                CheckForIdle();
            }
        }

        //move when input fingers are equal to two
        else if (Input.touchCount == 2 && nextJump < Time.time)
        {

            if (moveBackTouchPad.IsFingerDown())
            {
                // Forces act along world axes, so the forward push does not follow the way the
                // character faces.
                rigidbody.AddForce(Vector3.up * 25500.0F);
                rigidbody.AddForce(Vector3.forward * 20000.0F);
                //set the animation
                PlayAnimation("jump");
                rigidbody.AddForce(Vector3.forward * 20000.0F);
                PlayAnimation("jump");
                // The cooldown is set before the yield, so steps during the 0.7 s wait cannot
                // launch again.
                nextJump = Time.time + 1.0F;

                yield return new WaitForSeconds(0.7F);

                PlayAnimation("idle");
            }
        }


        //keyboard
        else if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2f)
        {

            // The keyboard path runs only above 0.2 magnitude. Right input faces yaw -90 and left
            // faces 90, and speed scales with the axis, so 0.5 gives 0.5 × 3.5 = 1.75 units per
            // second.
            if (Input.GetAxis("Horizontal") > 0.02F)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, -90, transform.eulerAngles.z);

            }

            else if (Input.GetAxis("Horizontal") < -0.02F)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);

            }

            //move hero
            transform.Translate(Vector3.forward * Mathf.Abs(Input.GetAxis("Horizontal")) * Time.deltaTime * 3.5F);

            //switch to running if we're not playing an animation
            if (!animation.IsPlaying("jump"))
            {
                // Run may not cut off a jump clip that is still playing.
                PlayAnimation("run");
            }

        }
        else
        {

            //set idle
            CheckForIdle();

        }


    }

    //back move
    public virtual IEnumerator MoveHeroBack()
    {

        //touch screen
        if (Input.touchCount == 1)
        {
            // Same as MoveHero but for the other pad, facing yaw 90 with the same speed and jump
            // forces. With one touch on neither pad, both coroutines reach CheckForIdle.
            if (moveTouchPad.IsFingerDown())
            {
                //turn the hero
                if (moveTouchPad.IsFingerDown())
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);

                }

                transform.Translate(Vector3.forward * Mathf.Abs(1.25F) * Time.deltaTime * 3.5F);
            }

            else
            {
                CheckForIdle();
            }
        }

        //move when input fingers are equal to two
        else if (Input.touchCount == 2 && nextJump < Time.time)
        {

            if (moveTouchPad.IsFingerDown())
            {
                rigidbody.AddForce(Vector3.up * 25500.0F);
                rigidbody.AddForce(Vector3.forward * 20000.0F);
                //set the animation
                PlayAnimation("jump");
                rigidbody.AddForce(Vector3.forward * 20000.0F);
                PlayAnimation("jump");
                nextJump = Time.time + 1.0F;

                yield return new WaitForSeconds(0.7F);

                PlayAnimation("idle");
            }
        }


        //keyboard
        else if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2f)
        {

            if (Input.GetAxis("Horizontal") > 0.02F)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, -90, transform.eulerAngles.z);

            }

            else if (Input.GetAxis("Horizontal") < -0.02F)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);

            }

            //move hero
            transform.Translate(Vector3.forward * Mathf.Abs(Input.GetAxis("Horizontal")) * Time.deltaTime * 3.5F);

            //switch to running if we're not playing an animation
            if (!animation.IsPlaying("jump"))
            {
                PlayAnimation("run");
            }

        }
        else
        {

            //set idle
            CheckForIdle();

        }


    }

    //jump
    public virtual IEnumerator JumpHero()
    {
        // The keyboard jump shares the nextJump cooldown with the two-touch jumps, so any jump
        // blocks all others for one second; its upward force is 25000 instead of 25500.
        if (Input.GetButton("Jump") && nextJump < Time.time)
        {
            rigidbody.AddForce(Vector3.up * 25000.0F);
            rigidbody.AddForce(Vector3.forward * 20000.0F);
            //set the animation
            PlayAnimation("jump");
            nextJump = Time.time + 1.0F;

            yield return new WaitForSeconds(0.7F);

            PlayAnimation("idle");
        }

    }

    //level finish and skeleton detection
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {

        // Unity runs this message as a coroutine, and a yield pauses the contact loop, so contacts
        // after a skeleton hit are checked only 3 s later.
        for (int i = 0; i < collision.contacts.Length; i++)
        {

            ContactPoint contact = collision.contacts[i];

            if (contact.otherCollider.name == "level1Finish")
            {
                // Finish objects load scenes by build index, not by name, so the scene order in
                // the build settings decides where each finish leads.
                Application.LoadLevel(1);
            }

            if (contact.otherCollider.name == "level2Finish")
            {
                Application.LoadLevel(2);
            }

            if (contact.otherCollider.name == "level3Finish")
            {
                Application.LoadLevel(3);
            }

            if (contact.otherCollider.name == "level4Finish")
            {
                Application.LoadLevel(4);
            }

            if (contact.otherCollider.name == "level5Finish")
            {
                Application.LoadLevel(5);
            }

            if (contact.otherCollider.name == "level6Finish")
            {
                Application.LoadLevel(6);
            }

            //succesfull dance
            if (contact.otherCollider.name == "skeleton")
            {
                PlayAnimation("dance");
                yield return new WaitForSeconds(3);
            }

            //fail
            if (contact.otherCollider.name == "skeletonw")
            {
                // Only the animation changes here; no scene is loaded for this contact.
                PlayAnimation("die");
                yield return new WaitForSeconds(3);
            }
        

        }

    }


}
