/*
 * Replays the clip forever at this object's position, waiting the clip length but at least one
 * second, so a 0.4 s clip repeats each second.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class PlayMusic : MonoBehaviour
{

    public AudioClip MyAudio;

    public virtual IEnumerator Start()
    {
        while (true)
        {
            AudioSource.PlayClipAtPoint(MyAudio, transform.position);
            yield return new WaitForSeconds(Mathf.Max(1, MyAudio.length));
        }
    }
}
