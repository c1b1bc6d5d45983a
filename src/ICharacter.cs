/*
 * Declares integer damage and repair operations for implementing game objects.
 */
using UnityEngine;

public interface ICharacter
{
    
    void Damage(int damage);
    void Repair(int repair);

}
