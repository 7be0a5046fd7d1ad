/*
 * Shows a death message with a button that reloads the scene named by the lastlevel preference,
 * which CharacterMove writes while a level is open.
 */
using UnityEngine;


[System.Serializable]
public class GameDie : MonoBehaviour
{
    public virtual void  OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2 - 50, 30, 200, 25), "Aww snap. You died!");

        //create a new game
        if (GUI.Button(new Rect(Screen.width / 2 - 25, 70, 80, 25), "Play Again!"))
        {
            Application.LoadLevel(PlayerPrefs.GetString("lastlevel"));
        }
    }
}
