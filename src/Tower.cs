/*
 * A capturable tower whose child flowers show both its owner and its health. Damage below zero
 * flips it to the other team and restores full hit points instead of destroying it. GameMaster
 * reads TeamId and HitPoint at the end of a match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tower : MonoBehaviour, ICharacter
{
    public int InitialHitPoint = 1000;
    public int HitPoint;
    public int PrevHitPoint;

    public int TeamId = 1;

    public List<GameObject> Flowers;

    public Material[] FlowerMaterials;

    public AudioClip ChangeFlower;
    public AudioSource AudioSource;

    void Start()
    {
        // Every direct child is treated as a flower.
        foreach (Transform flower in transform)
        {
            Flowers.Add(flower.gameObject);
        }
        HitPoint = InitialHitPoint;
        PrevHitPoint = HitPoint;

        foreach ( GameObject flower in Flowers)
        {
            // FlowerMaterials is indexed by TeamId - 1, so it needs an entry for team 1 and team
            // 2.
            flower.GetComponentInChildren<MeshRenderer>().material = FlowerMaterials[TeamId - 1];
        }
    }

    void Update()
    {
        for (int i = 0; i < Flowers.Count; i++)
        {
            // Flower i stays visible while i*100 is at most HitPoint; for example, HitPoint 350
            // shows flowers 0 to 3.
            Flowers[i].SetActive(i*100 <= HitPoint);
        }
    }

    public void After()
    {
        PrevHitPoint = HitPoint;
    }

    private void OnTriggerEnter(Collider other)
    {
    }


    public void Damage(int damage)
    {
        HitPoint -= damage;
        // For example, HitPoint 40 hit by 50 gives -10, so the tower changes owner and is reset to
        // InitialHitPoint (1000 by default).
        if (HitPoint <= 0) {
            AudioSource.PlayOneShot(ChangeFlower);
            ChangeTeam();
            HitPoint = InitialHitPoint;
        }
    }

    public void Repair(int repair)
    {
        // Repair has no upper cap, so HitPoint can exceed InitialHitPoint.
        HitPoint += repair;
    }

    public void ChangeTeam()
    {
        // Only IDs 1 and 2 swap; any other TeamId is left as is.
        if (TeamId == 1)
        {
            TeamId = 2;
        } else if (TeamId == 2)
        {
            TeamId = 1;
        }
        foreach (GameObject flower in Flowers)
        {
            flower.GetComponentInChildren<MeshRenderer>().material = FlowerMaterials[TeamId - 1];
        }
    }
}
