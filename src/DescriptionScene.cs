/*
 * Shows one page image of the instructions screen and returns to the Title scene when the first
 * pad's button 0 is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DescriptionScene : MonoBehaviour
{
    public GameObject[] images;
    public GameObject[] texts;
    public int PageNumber;

    public AudioTestManager audioTestManager;

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Joystick1Button0))
        {
            audioTestManager.PlayDecide();
            SceneManager.LoadScene("Title");
        }
        for (int i = 0; i < images.Length; i++)
        {
            // Only the image at PageNumber is active; if PageNumber is outside the array, every
            // image is hidden.
            images[i].SetActive(i == PageNumber);
        }
    }
}
