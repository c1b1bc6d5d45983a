/*
 * Hides its own Text object at start; GameMaster.GameEnd calls Show to reveal it when the match
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndText : MonoBehaviour
{
    public Text endText;

    void Start()
    {
        endText = GetComponent<Text>();
        endText.gameObject.SetActive(false);
    }

    void Update()
    {

    }

    public void Show()
    {
        endText.gameObject.SetActive(true);
    }
}
