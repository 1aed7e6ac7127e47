/*
 * Pauses by setting the time scale to 0 and resumes by setting it to 1, with pause tracking which
 * state is active. Start forces the unpaused state when the scene begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pause_game : MonoBehaviour
{
    public bool pause;
    public bool optionsLock;

    public void Start()
    {
        unpaused();
    }
    public void paused()
    {
        Time.timeScale = 0;
        pause = true;
    }

    public void unpaused()
    {
        Time.timeScale = 1;
        pause = false;
    }
}
