/*
 * Runs the match clock in its own Text once GameMaster reports the game has started, and drives
 * the background music. bgm must hold at least four clips: intro, main loop, final-30-seconds
 * track and ending.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text TimerText;
    public int GameTime;
    public int PassTime;
    float tempTime;

    GameMaster master;

    AudioSource audioSouce;
    [SerializeField] AudioClip[] bgm;
    [SerializeField] AudioClip endSE;
    [SerializeField] AudioClip startSE;

    bool isFast;

    void Start()
    {
        PassTime = GameTime;
        TimerText = GetComponent<Text>();
        TimerText.text = PassTime.ToString();

        master = GameObject.FindGameObjectWithTag("Master").GetComponent<GameMaster>();
        audioSouce = GetComponent<AudioSource>();

        // The intro clip plays once, and the main track starts 0.9 seconds later on the same
        // AudioSource.
        audioSouce.PlayOneShot(bgm[0]);
        audioSouce.clip = bgm[1];
        audioSouce.PlayDelayed(0.9f);

    }

    void Update()
    {
        if(!master.IsGameStart) { return; }
        // Same per-second decrement as CountDown: PassTime only drops when a whole second has
        // accumulated in tempTime.
        tempTime += 1 * Time.deltaTime;
        PassTime -= (int)tempTime;
        if (tempTime >= 1)
        {
            tempTime = 0;
        }
        // isFast makes the switch to the faster track happen a single time, on the first frame at
        // or below 30.
        if (PassTime <= 30 && !isFast)
        {
            isFast = true;
            audioSouce.clip = bgm[2];
            audioSouce.Play();
        }
        TimerText.text = PassTime.ToString();
        if (PassTime == 0)
        {
            // Disabling before TimeUp stops Update at zero, so GameEnd and the ending music are
            // triggered exactly once.
            enabled = false;
            TimeUp();
        }
    }

    public void TimeUp()
    {
        master.GameEnd();
        audioSouce.clip = bgm[3];
        audioSouce.Play();
    }

}
