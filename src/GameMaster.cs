/*
 * Runs one match between two players. Start disables both Wiseman controls until CountDown calls
 * GameStart. When Timer calls GameEnd, it locks input, halts every warrior through its
 * WarriorManager, then tallies the surviving warriors and held towers. It picks a winner and hands
 * the totals to Result two seconds later.
 */
using System.Collections;
using UnityEngine;

public class GameMaster : MonoBehaviour
{
    public bool IsGameStart;
    public bool IsGameEnd;

    public int WarriorNum1;
    public int WarriorNum2;
    public int TowerNum1;
    public int TowerNum2;
    public int TowerRestHP1;
    public int TowerRestHP2;

    public int Winner;

    [SerializeField] Wiseman wiseman1;
    [SerializeField] Wiseman wiseman2;

    [SerializeField] EndText endText;

    [SerializeField] Result result;

    private void Start()
    {
        // The players are looked up by the "Player1" and "Player2" tags, which overrides any
        // Wiseman assigned in the inspector.
        wiseman1 = GameObject.FindGameObjectWithTag("Player1").GetComponent<Wiseman>();
        wiseman2 = GameObject.FindGameObjectWithTag("Player2").GetComponent<Wiseman>();

        wiseman1.enabled = false;
        wiseman2.enabled = false;
    }

    private void Update()
    {
    }

    public void GameStart()
    {
        IsGameStart = true;
        wiseman1.enabled = true;
        wiseman2.enabled = true;
    }

    public void GameEnd()
    {
        // 操作を禁止
        wiseman1.enabled = false;
        wiseman2.enabled = false;

        // Setting IsEnd on every warrior, through each manager, stops the armies as well as the
        // players.
        foreach (WarriorManager warriorManager in FindObjectsOfType<WarriorManager>()) {
            warriorManager.GameEnd();
        }
        endText.Show();

        // The tallies only ever add to the current fields, so GameEnd must run once per match;
        // Timer disables itself before calling it for this reason.
        CountWarrior();
        CheckTowerDamage();
        Winner = Judgement();
        // The coroutine is started by its string name, so renaming ShowResult would stop the
        // result screen from appearing without a compile error.
        StartCoroutine("ShowResult");
    }

    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(2);
        result.ShowResult(WarriorNum1, WarriorNum2, TowerNum1, TowerNum2, Winner);
    }

    // 残っている戦士を数える
    public void CountWarrior()
    {
        foreach(Warrior warrior in FindObjectsOfType<Warrior>())
        {
            // Dead warriors still present in the scene are skipped, so only living ones count
            // toward a team.
            if (warrior.IsDeath) { continue; }
            if (warrior.TeamID == 1)
            {
                WarriorNum1++;
            }
            else if (warrior.TeamID == 2)
            {
                WarriorNum2++;
            }
        }
    }

    // 塔の被害を調べる
    public void CheckTowerDamage()
    {
        foreach(Tower tower in FindObjectsOfType<Tower>())
        {
            // Towers are counted for whichever team currently owns them, together with their
            // remaining hit points.
            if(tower.HitPoint <= 0) { continue; }
            if(tower.TeamId == 1)
            {
                TowerNum1++;
                TowerRestHP1 += tower.HitPoint;
            }
            else if(tower.TeamId == 2)
            {
                TowerNum2++;
                TowerRestHP2 += tower.HitPoint;
            }
        }
    }

    // 勝敗を判定
    public int Judgement()
    {
        // 0 = draw, 1 = 1P, 2 = 2P
        if(TowerNum1 > TowerNum2)
        {
            return 1;
        } else if(TowerNum2 > TowerNum1)
        {
            return 2;
        }
        if(TowerRestHP1 > TowerRestHP2)
        {
            return 1;
        } else if (TowerRestHP2 > TowerRestHP1)
        {
            return 2;
        }
        return 0;
    }

    
}
