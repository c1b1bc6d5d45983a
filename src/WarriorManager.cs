/*
 * Holds one team's warriors, taken from its child objects, and passes move orders and the
 * end-of-game signal to each. DecidePoint is called by SendPosition and WarriorTest, and GameEnd
 * by GameMaster.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarriorManager : MonoBehaviour
{
    // 兵士を入れるリスト
    public List<GameObject> Warriors;
    // 兵士のスクリプトを格納するリスト
    public List<Warrior> WarriorScripts;
    
    void Start()
    {
        // 子オブジェクトをリストに入れる
        foreach(Transform warrior in this.transform)
        {
            Warriors.Add(warrior.gameObject);
            // A child without a Warrior component adds a null entry, which DecidePoint and GameEnd
            // would then dereference.
            WarriorScripts.Add(warrior.gameObject.GetComponent<Warrior>());
        }
    }

    void Update()
    {
        
    }

    // 兵士の行動を上書きする
    public void DecidePoint(Vector3 point)
    {
        // 子オブジェクトをそれぞれ動かす
        foreach(Warrior warrior in WarriorScripts)
        {
            // Every warrior receives the same target point.
            warrior.MoveWarrior(point);
        }
    }

    public void GameEnd()
    {
        foreach(Warrior warrior in WarriorScripts)
        {
            warrior.IsEnd = true;
        }
    }
}
