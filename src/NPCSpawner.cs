using UnityEngine;

/// <summary>
/// A place where enemies appear.
/// </summary>
public class NPCSpawner : MonoBehaviour
{
    /// <summary>
    /// Puts a copy of the enemy here; without attributes it keeps its own animator settings.
    /// </summary>
    public void Spawn(GameObject npc, ControllerAttributes attributes)
    {
        GameObject spawned = Instantiate(npc, transform.position, transform.rotation);
        if (attributes != null)
        {
            Animator animator = spawned.GetComponent<Animator>();
            animator.runtimeAnimatorController = attributes.controller;
            animator.speed = attributes.speed;
        }
    }
}
