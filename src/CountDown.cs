/*
 * Shows a pre-match countdown in its own Text and starts the match through the GameMaster when it
 * reaches zero. The GameMaster is found by the "Master" tag, so exactly one object must carry that
 * tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    public Text CountDownTimer;
    public int GameTime;
    public int PassTime;
    float tempTime;

    GameMaster master;

    void Start()
    {
        PassTime = GameTime;
        CountDownTimer = GetComponent<Text>();
        CountDownTimer.text = PassTime.ToString();

        master = GameObject.FindGameObjectWithTag("Master").GetComponent<GameMaster>();
    }

    void Update()
    {
        // tempTime only casts to 1 once a full second has built up, so PassTime drops by one per
        // second; for example, with GameTime 3 the display reads 3, 2, 1, then the start label.
        tempTime += 1 * Time.deltaTime;
        PassTime -= (int)tempTime;
        if (tempTime >= 1)
        {
            tempTime = 0;
        }
        // After the start label has shown for about a second, the count reaches -1 and the
        // countdown object hides itself.
        if (PassTime == -1)
        {
            enabled = false;
            gameObject.SetActive(false);
        }
        CountDownTimer.text = PassTime.ToString();
        if (PassTime == 0)
        {
            CountDownTimer.text = "スタート";
            TimeUp();
        }
    }

    public void TimeUp()
    {
        master.GameStart();
    }

}
