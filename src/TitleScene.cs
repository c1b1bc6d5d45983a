/*
 * Title menu. Button 0 on either of the first two pads starts the Main scene, and button 2 opens
 * the Description scene. Both play the decide sound first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour
{
    public AudioTestManager audioTestManager;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true for every frame the button is held, not only on the press.
        if(Input.GetKey(KeyCode.Joystick1Button0) || Input.GetKey(KeyCode.Joystick2Button0))
        {
            audioTestManager.PlayDecide();
            SceneManager.LoadScene("Main");
        } 
        if(Input.GetKey(KeyCode.Joystick1Button2) || Input.GetKey(KeyCode.Joystick2Button2))
        {
            audioTestManager.PlayDecide();
            SceneManager.LoadScene("Description");
        }
    }
}
