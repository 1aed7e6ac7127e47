/*
 * Menu buttons: Play loads build scene 1, and Quit exits the application, which has no effect in
 * the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu_logic : MonoBehaviour
{
    

    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Application.Quit();
        
    }
}
