/*
 * Forwards a position to its linked WarriorManager, so that manager's warriors move there.
 */
using UnityEngine;

public class SendPosition : MonoBehaviour
{
    [SerializeField] private WarriorManager warriorManager;

    public void Send(Vector3 position)
    {
        warriorManager.DecidePoint(position);
    }
}
