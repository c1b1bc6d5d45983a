/*
 * Returns to the scene at build index 0 as soon as any key or mouse button is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackTitle : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (Input.anyKey == true)
        {
            SceneManager.LoadScene(0);
        }
    }
}
