using UnityEngine;

/// <summary>
/// Plays the menu sounds through the AudioSource on the same object.
/// </summary>
public class AudioTestManager : MonoBehaviour
{
    [SerializeField] AudioClip decideSE;

    public void PlayDecide()
    {
        GetComponent<AudioSource>().PlayOneShot(decideSE);
    }
}
