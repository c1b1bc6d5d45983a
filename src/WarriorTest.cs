/*
 * Debug input for sending armies. While the left mouse button is held, team 1's manager moves to
 * the point under the cursor, and the right button does the same for team 2.
 */
using UnityEngine;

public class WarriorTest : MonoBehaviour
{
    private RaycastHit hit;
    private Ray ray;

    [SerializeField]
    private WarriorManager warriorManager1;
    [SerializeField]
    private WarriorManager warriorManager2;

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButton(0)) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray from the main camera reaches at most 100 units, and no order is sent unless
            // it hits a collider.
            if (Physics.Raycast(ray, out hit, 100))
            {
                warriorManager1.DecidePoint(hit.point);
            }
        }

        if (Input.GetMouseButton(1))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                warriorManager2.DecidePoint(hit.point);
            }
        }
    }
}
