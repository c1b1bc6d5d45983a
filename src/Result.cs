/*
 * Result screen panel. It hides itself at start and is filled in by GameMaster once a match is
 * judged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
    [SerializeField] private Text WarriorNumText1;
    [SerializeField] private Text WarriorNumText2;
    [SerializeField] private Text TowerNumText1;
    [SerializeField] private Text TowerNumText2;

    [SerializeField] private Image player1Image;
    [SerializeField] private Image player2Image;
    [SerializeField] private Sprite player1Win;
    [SerializeField] private Sprite player1Lose;
    [SerializeField] private Sprite player2Win;
    [SerializeField] private Sprite player2Lose;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// winner uses GameMaster.Judgement's codes: 1 or 2 names the winning player, and any other
    /// value is treated as a draw.
    /// </summary>
    public void ShowResult(int warriorNum1, int warriorNum2, int towerNum1, int towerNum2, int winner)
    {
        gameObject.SetActive(true);
        if(winner == 1)
        {
            player1Image.sprite = player1Win;
            player2Image.sprite = player2Lose;
        }
        else if(winner == 2)
        {
            player1Image.sprite = player1Lose;
            player2Image.sprite = player2Win;
        } else
        {
            // On a draw both players get their win sprite.
            player1Image.sprite = player1Win;
            player2Image.sprite = player2Win;
        }

        // Warrior and tower counts are written as plain numbers, one text per player.
        WarriorNumText1.text = warriorNum1.ToString();
        WarriorNumText2.text = warriorNum2.ToString();
        TowerNumText1.text = towerNum1.ToString();
        TowerNumText2.text = towerNum2.ToString();
    }
}
