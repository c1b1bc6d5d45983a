/*
 * A data asset with shared attack interval and HP values plus a list of per-type stats.
 * CreateAssetMenu lets it be created from the editor's Assets menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class WarriorStatusData : ScriptableObject
{
    public float AttackInterval = 1.0f;
    public int HP = 100;
    public List<WarriorStatus> WarriorStatusList = new List<WarriorStatus>();
}

/// <summary>
/// Serializable lets each entry be edited inside the asset's list in the inspector.
/// </summary>
[Serializable]
public class WarriorStatus
{
    public Material[] WarriorMaterials;
    public string Name = "タイプ";
    public int Atk = 15;
    public int Def = 15;
}
