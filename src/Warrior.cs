using UnityEngine;

/// <summary>
/// A soldier of a squad. Walks to the point its WarriorManager sends, hits enemy warriors and
/// enemy towers in its trigger every AttackInterval, and lies dead at 0 HP until a healer of its
/// team touches it.
/// </summary>
public class Warrior : MonoBehaviour, ICharacter
{
    public int TeamID = 1;
    public int HitPoint;
    public bool IsDeath;
    public bool IsEnd;

    public WarriorStatusData StatusData;
    // Index of this warrior's type in StatusData.WarriorStatusList.
    public int StatusType;
    public float Speed = 6f;

    WarriorStatus status;
    Rigidbody warriorRigidbody;
    Vector3 targetPoint;
    bool isMoving;
    float attackTime;

    void Start()
    {
        status = StatusData.WarriorStatusList[StatusType];
        HitPoint = StatusData.HP;
        warriorRigidbody = GetComponent<Rigidbody>();
        GetComponentInChildren<MeshRenderer>().material = status.WarriorMaterials[TeamID - 1];
    }

    void Update()
    {
        warriorRigidbody.velocity = new Vector3(0f, 0f, 0f);
        if (IsEnd || IsDeath) { return; }
        attackTime += Time.deltaTime;

        Vector3 diff = targetPoint - transform.position;
        diff.y = 0;
        // Stops once the point is within one frame's walk.
        if (isMoving && diff.magnitude > Speed * Time.deltaTime)
        {
            warriorRigidbody.velocity = diff.normalized * Speed;
        }
        else
        {
            isMoving = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (IsEnd || IsDeath || attackTime < StatusData.AttackInterval) { return; }

        ICharacter target = null;
        Warrior warrior = other.GetComponent<Warrior>();
        Tower tower = other.GetComponent<Tower>();
        if (warrior != null && warrior.TeamID != TeamID && !warrior.IsDeath)
        {
            target = warrior;
        }
        else if (tower != null && tower.TeamId != TeamID)
        {
            target = tower;
        }
        if (target != null)
        {
            target.Damage(status.Atk);
            attackTime = 0;
        }
    }

    public void MoveWarrior(Vector3 point)
    {
        if (IsEnd) { return; }
        targetPoint = point;
        isMoving = true;
    }

    public void Damage(int damage)
    {
        if (IsDeath) { return; }
        // Def takes from every hit, but a hit always takes at least 1.
        HitPoint -= System.Math.Max(damage - status.Def, 1);
        if (HitPoint <= 0)
        {
            IsDeath = true;
        }
    }

    public void Repair(int repair)
    {
        HitPoint += repair;
    }

    public void Respawn()
    {
        IsDeath = false;
        HitPoint = StatusData.HP;
    }
}
