/*
 * Drives one player character per team from the joystick chosen by TeamID. Each frame Update
 * either walks the character or, while a pointer button is held, steers one of three pointer
 * objects and hands its position to SendPosition on release. Holding dash or heal spends stamina
 * or mana through frame-rate-scaled float accumulators, the recharge methods refill them, and
 * running out locks the action until the pool climbs above 60. An attack opens a one-second window
 * in which touching the enemy team's character starts that character's attacked coroutine, which
 * knocks it back, blocks its input through isStop and blinks its mesh. Physics callbacks heal
 * friendly towers in range and respawn dead friendly warriors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Wiseman : MonoBehaviour
{
    CharacterController controller;

    /// <summary>
    /// Position at the end of the previous wisemanMove call; its difference to the current position
    /// gives the facing direction.
    /// </summary>
    private Vector3 wisemanPosition;
    private Quaternion wisemanRotasion;
    private Rigidbody wisemanRigidbody;

    /// <summary>
    /// Fractional accumulators: per-frame amounts are added here, the integer part is applied to
    /// the pool, and the sum resets once it reaches 1. manaTime is shared by recharge and Heal's
    /// drain, staminaTime by recharge and dash.
    /// </summary>
    private float manaTime = 0f;
    private float staminaTime = 0;

    /// <summary>
    /// isHealing and isRunning pause the matching recharge; isStop is set while being hit and
    /// blocks walking, pointers, healing and being hit again.
    /// </summary>
    private bool isHealing = false;
    private bool isRunning = false;
    private bool isStop = false;
    public bool isAttack = false;

    public float attackTime = 0;
    public float healTime = 0;

    /// <summary>
    /// Lockouts set when a pool runs out; the recharge methods clear them only once the pool rises
    /// above 60.
    /// </summary>
    private bool hasLostMP = false;
    private bool hasLostSP = false;

    private float wisemanMoveX;
    private float wisemanMoveZ;

    private float pointerMoveX;
    private float pointerMoveZ;

    /// <summary>
    /// Selects joystick 1 or 2 and the input axis suffix; EnemyID is recomputed from it in Start.
    /// </summary>
    public int TeamID = 1;
    private int EnemyID = 2;

    /// <summary>
    /// Recharge only runs below 100; Heal and dash drain them.
    /// </summary>
    public int ManaPoint = 100;
    public int StaminaPoint = 100;

    public float WisemanSpeed = 15f;
    public float PointerSpeed = 30f;

    public GameObject PointerUpGroup;
    public GameObject PointerLeftGroup;
    public GameObject PointerRightGroup;
    public GameObject HealZone;
    public GameObject StaminaSlider;
    public GameObject GameMaster;
    public Animator WisemanAnimator;
    public Material zukin;

    public float WisemanDashSpeed = 25f;

    void OnTriggerStay(Collider collider)
    {
        // Heals only while isHealing is set, and only a tower of the same team below 1000 hit
        // points; the Tower component is fetched again for each check.
        if (collider.gameObject.tag == "Tower" && isHealing == true && collider.gameObject.GetComponent<Tower>().TeamId == TeamID && collider.gameObject.GetComponent<Tower>().HitPoint < 1000)
        {
            // At 60 per second with a 0.0167 s frame the accumulator reaches about 1 each frame,
            // so the tower gains one point per frame; smaller steps add 0 until the sum reaches 1,
            // after which it resets.
            healTime += 60 * Time.deltaTime;
            collider.gameObject.GetComponent<Tower>().HitPoint += (int)healTime;

            if (healTime >= 1)
            {
                healTime = 0;
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Touching a dead warrior of the same team brings it back.
        if (collider.gameObject.tag == "Warrior" && collider.gameObject.GetComponent<Warrior>().TeamID == TeamID && collider.gameObject.GetComponent<Warrior>().IsDeath == true)
        {
            collider.gameObject.GetComponent<Warrior>().Respawn();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (isAttack == true)
        {
            // The target's tag is "Player" plus EnemyID, e.g. "Player2" for team 1; a target that
            // is already stunned is skipped.
            if(collision.gameObject.tag == "Player" + EnemyID && collision.gameObject.GetComponent<Wiseman>().isStop == false)
            {
                // Vector from the target toward this character, so the target is turned to face
                // the attacker and its attacked coroutine then pushes it backward, away from the
                // attacker.
                Quaternion AttackLook = Quaternion.LookRotation(this.transform.position - collision.gameObject.transform.position);

                collision.gameObject.transform.localRotation = AttackLook;
                collision.gameObject.GetComponent<Wiseman>().StartCoroutine("attacked");
            }
        }
    }

    /// <summary>
    /// Sets velocity from the team's raw axes times the given speed and turns the character toward
    /// its actual displacement since the last call.
    /// </summary>
    void wisemanMove(float WisemanSpeed)
    {
        if(isStop == true)
        {
            // Keeps the reference position current so the first move after the stun does not turn
            // the character toward the knockback displacement.
            wisemanPosition = this.transform.position;
            return;
        }

        WisemanAnimator.SetBool("isWalk", true);

        // Axes are looked up by name, e.g. "Horizontal1"; the input settings must define one pair
        // per team.
        wisemanMoveX = Input.GetAxisRaw("Horizontal" + TeamID) * WisemanSpeed;
        wisemanMoveZ = Input.GetAxisRaw("Vertical" + TeamID) * WisemanSpeed;

        if (wisemanMoveX == 0 && wisemanMoveZ == 0)
        {
            WisemanAnimator.SetBool("isWalk", false);
        }

        // Y velocity is forced to 0 on every call.
        wisemanRigidbody.velocity = new Vector3(wisemanMoveX, 0, wisemanMoveZ);
        Vector3 diff = this.transform.position - wisemanPosition;

        // Displacements of 0.15 or less leave the rotation unchanged, so tiny moves and stops do
        // not spin the model.
        if (diff.magnitude > 0.15f)
        {
            this.transform.rotation = Quaternion.LookRotation(diff);
        }

        wisemanPosition = this.transform.position;
    }

    void manaRecharge()
    {
        // Refills only while not healing; with dt 0.02, 20 * 0.02 = 0.4 accumulates 0.4, 0.8, 1.2,
        // so the third frame adds one point and resets.
        if (ManaPoint < 100 && isHealing == false)
        {
            manaTime += 20 * Time.deltaTime;
            ManaPoint += (int)manaTime;
            if (manaTime >= 1)
            {
                manaTime = 0;
            }
        }

        // Lifts the heal lockout only above 60, so an emptied pool has to refill past 60 before
        // Heal works again.
        if (ManaPoint > 60)
        {
            hasLostMP = false;
        }
    }

    void staminaRecharge()
    {
        // Same scheme as manaRecharge, paused while dashing.
        if (StaminaPoint < 100 && isRunning == false)
        {
            staminaTime += 20 * Time.deltaTime;
            StaminaPoint += (int)staminaTime;
            if (staminaTime >= 1)
            {
                staminaTime = 0;
            }
        }

        if (StaminaPoint > 60)
        {
            hasLostSP = false;
        }
    }

    void Heal()
    {
        if (isStop) return;

        // Locked after mana runs out or after being hit, until manaRecharge sees more than 60.
        if (!hasLostMP)
        {
            WisemanAnimator.SetBool("isHeal", true);
            isHealing = true;
            HealZone.SetActive(true);

            // Sweeps ahead of the healer, the way he faces.
            RaycastHit[] hits = Physics.SphereCastAll(this.transform.position, 10.0f, this.transform.forward, 7.0f);

            // Each hit is checked by tag; tagged objects are expected to carry the matching
            // component.
            foreach (RaycastHit hit in hits)
            {
                Transform hittransform = hit.transform;
                if (hittransform.tag == "Warrior")
                {
                    Warrior w = hittransform.GetComponent<Warrior>();
                    if (w.TeamID == TeamID && w.HitPoint < 100)
                    {
                        Debug.Log("healing");
                        // healTime is shared with OnTriggerStay and with every qualifying hit, so
                        // several targets advance it within one frame.
                        healTime += 40 * Time.deltaTime;
                        w.HitPoint += (int)healTime;

                        if (healTime >= 1)
                        {
                            healTime = 0;
                        }
                    }
                }
                else if (hittransform.tag == "Tower")
                {
                    Tower t = hittransform.GetComponent<Tower>();
                    // Towers are healed here only below 100 hit points, at half the warrior rate.
                    if(t.TeamId == TeamID && t.HitPoint < 100)
                    {
                        healTime += 20 * Time.deltaTime;
                        t.HitPoint += (int)healTime;

                        if (healTime >= 1)
                        {
                            healTime = 0;
                        }
                    }
                }
            }

            // Drains mana as dash() drains stamina.
            manaTime += 40 * Time.deltaTime;
            // Drains at 40 per second through the shared manaTime accumulator.
            ManaPoint -= (int)manaTime;
            if (manaTime >= 1)
            {
                manaTime = 0;
            }

            // The test is ManaPoint < 0, so healing continues at 0 and stops only once the pool
            // goes negative; this closes the zone and sets the lockout.
            if (ManaPoint < 0)
            {
                HealZone.SetActive(false);
                WisemanAnimator.SetBool("isHeal", false);
                isHealing = false;
                hasLostMP = true;
            }
        }
    }

    void dash()
    {
        if (!hasLostSP)
        {
            isRunning = true;
            WisemanAnimator.SetBool("isDash", true);
            // Runs after Update's own wisemanMove call, so this dash-speed velocity is the one
            // that stays for the frame.
            wisemanMove(WisemanDashSpeed);

            staminaTime += 40 * Time.deltaTime;
            StaminaPoint -= (int)staminaTime;
            if (staminaTime >= 1)
            {
                staminaTime = 0;
            }
        }

        // Sits outside the lockout test, so it reapplies normal speed on every frame the button is
        // held while stamina is at or below 0.
        if (StaminaPoint <= 0)
        {
            wisemanMove(WisemanSpeed);
            isRunning = false;
            WisemanAnimator.SetBool("isDash", false);
            hasLostSP = true;
        }
    }

    /// <summary>
    /// Started by name through StartCoroutine; isAttack stays true for one second, the window in
    /// which OnCollisionEnter can hit.
    /// </summary>
    IEnumerator attack()
    {
        this.isAttack = true;
        WisemanAnimator.SetTrigger("isAttack");
        yield return new WaitForSeconds(1.0f);
        this.isAttack = false;
    }

    /// <summary>
    /// Stun sequence of 16 renderer toggles 0.2 s apart, 3.2 s in all; the even count leaves the
    /// mesh as it started.
    /// </summary>
    IEnumerator attacked()
    {
        // With the collider off, no further collisions or triggers register until the end of the
        // sequence.
        GetComponent<CapsuleCollider>().enabled = false;

        isStop = true;
        WisemanAnimator.SetTrigger("isAttacked");

        PointerUpGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        PointerRightGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        PointerLeftGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        // Knockback at 10 units per second backward, lowered to 2 after 0.6 s and stopped after
        // 1.0 s.
        this.wisemanRigidbody.velocity = this.transform.forward * -10;

        isHealing = false;
        isRunning = false;
        isAttack = false;
        HealZone.SetActive(false);
        // Forces the heal lockout, so mana must rise above 60 before healing again.
        hasLostMP = true;
        isStop = true;
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        this.wisemanRigidbody.velocity = this.transform.forward * -2;
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        this.wisemanRigidbody.velocity = new Vector3(0f, 0f, 0f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        // Input returns after 2.0 s, while the blinking and the disabled collider continue to 3.2
        // s.
        isStop = false;
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = !GetComponentInChildren<SkinnedMeshRenderer>().enabled;
        yield return new WaitForSeconds(0.2f);

        GetComponent<CapsuleCollider>().enabled = true;
    }

    /// <summary>
    /// While a pointer button is held the character stands still and the stick moves the chosen
    /// pointer group instead.
    /// </summary>
    void pointerMove(GameObject group)
    {
        WisemanAnimator.SetBool("isWalk", false);
        this.wisemanRigidbody.velocity = new Vector3(0f, 0f, 0f);
        

        pointerMoveX = Input.GetAxisRaw("Horizontal" + TeamID) * PointerSpeed;
        pointerMoveZ = Input.GetAxisRaw("Vertical" + TeamID) * PointerSpeed;

        group.GetComponent<Rigidbody>().velocity = new Vector3(pointerMoveX, 0, pointerMoveZ);
    }

    // Start is called before the first frame update
    void Start()
    {
        this.GetComponentInChildren<SkinnedMeshRenderer>().material = zukin;
        this.wisemanRigidbody = this.GetComponent<Rigidbody>();
        this.wisemanPosition = this.GetComponent<Transform>().position;
        this.wisemanRotasion = this.GetComponent<Transform>().rotation;

        // Any TeamID other than 1 is treated as team 2.
        if (TeamID == 1)
        {
            EnemyID = 2;
        }
        else
        {
            EnemyID = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Buttons 3, 2 and 1 pick the up, left and right pointers in that priority; with none
        // held, or while stunned, the character walks.
        if (!isStop && (TeamID == 1 ? Input.GetKey(KeyCode.Joystick1Button3) : Input.GetKey(KeyCode.Joystick2Button3)))
        {
            pointerMove(PointerUpGroup);
        }
        else if (!isStop && (TeamID == 1 ? Input.GetKey(KeyCode.Joystick1Button2) : Input.GetKey(KeyCode.Joystick2Button2)))
        {
            pointerMove(PointerLeftGroup);
        }
        else if (!isStop && (TeamID == 1 ? Input.GetKey(KeyCode.Joystick1Button1) : Input.GetKey(KeyCode.Joystick2Button1)))
        {
            pointerMove(PointerRightGroup);
        }
        else
        {
            wisemanMove(WisemanSpeed);
        }

        // On release the pointer stops and its position is passed to its SendPosition component.
        if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button3) : Input.GetKeyUp(KeyCode.Joystick2Button3))
        {
            PointerUpGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            PointerUpGroup.GetComponent<SendPosition>().Send(PointerUpGroup.transform.position);
        }
        else if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button2) : Input.GetKeyUp(KeyCode.Joystick2Button2))
        {
            PointerLeftGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            PointerLeftGroup.GetComponent<SendPosition>().Send(PointerLeftGroup.transform.position);
        }
        else if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button1) : Input.GetKeyUp(KeyCode.Joystick2Button1))
        {
            PointerRightGroup.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            PointerRightGroup.GetComponent<SendPosition>().Send(PointerRightGroup.transform.position);
        }

        if (TeamID == 1 ? Input.GetKey(KeyCode.Joystick1Button4) : Input.GetKey(KeyCode.Joystick2Button4))
        {
            dash();
        }
        if (TeamID == 1 ? Input.GetKey(KeyCode.Joystick1Button5) : Input.GetKey(KeyCode.Joystick2Button5))
        {
            Heal();       
        }

        if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button4) : Input.GetKeyUp(KeyCode.Joystick2Button4))
        {
            isRunning = false;
            WisemanAnimator.SetBool("isDash", false);
        }
        if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button5) : Input.GetKeyUp(KeyCode.Joystick2Button5))
        {
            isHealing = false;
            WisemanAnimator.SetBool("isHeal", false);
        }
        if (TeamID == 1 ? Input.GetKeyUp(KeyCode.Joystick1Button5) : Input.GetKeyUp(KeyCode.Joystick2Button5))
        {
            HealZone.SetActive(false);
        }
        // GetKeyDown, so one attack starts per press.
        if (TeamID == 1 ? Input.GetKeyDown(KeyCode.Joystick1Button0) : Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            this.StartCoroutine("attack");
        }

        // Recharge runs after the drains, on every frame.
        manaRecharge();
        staminaRecharge();

        // 100f forces float division: 45 stamina gives 0.45.
        StaminaSlider.GetComponent<Slider>().value = StaminaPoint / 100f;

    }
}
