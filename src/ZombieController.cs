/*
 * Makes a character wander at random on the ground plane and play a death animation when it enters
 * a trigger tagged MainCamera. The Animator's Move bool holds the walking state. ChangeState sets
 * it, with a new direction, once a second. FixedUpdate reads it to move and turn the Rigidbody.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZombieController : MonoBehaviour
{
    /// <summary>
    /// Backed by the Animator parameter, so movement and the walk animation read the same flag.
    /// </summary>
    private bool move
    {
        get { return animator.GetBool("Move"); }
        set { animator.SetBool("Move", value); }
    }

    
    [SerializeField] private Animator animator;
    [SerializeField] private Rigidbody rigidbody;
    [SerializeField] private float speedMove;
    [SerializeField] private float rotationSpeed;
    private Vector3 DirectionMove;
    
    [Range(0f,1f)]
    [SerializeField] private float mobility = 0.5f;

    private void OnEnable()
    {
        StartCoroutine(ChangeState());
    }

    private void Start()
    {
        // Appends the instance ID so each copy gets a distinct name.
        name = $"{name} {GetInstanceID()}";
    }

    private IEnumerator ChangeState()
    {
        var delay = new WaitForSeconds(1f);
        while (true)
        {
            yield return delay;
            // With mobility 0.5 it walks in about half of the one-second steps; mobility 1 always
            // walks.
            move = Random.value <= mobility;
            if (move)
            {
                DirectionMove = Random.onUnitSphere;
                // Flattening and then normalizing keeps the direction horizontal at unit length,
                // so the speed does not depend on the sampled height.
                DirectionMove.y = 0;
                DirectionMove.Normalize();

            }
        }
    }
    
    private void FixedUpdate()
    {
        if (move)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so speedMove is in units per
            // second.
            Vector3 newPos = rigidbody.position + DirectionMove * speedMove * Time.deltaTime;
            rigidbody.MovePosition(newPos);
            
            // Looks from the old position to the new one, so it faces the way it walks.
            Quaternion newRot = Quaternion.LookRotation(newPos - rigidbody.position, Vector3.up);
            // Turns only part of the way each step, by rotationSpeed times the step, so turns stay
            // smooth.
            newRot = Quaternion.Slerp(rigidbody.rotation, newRot, rotationSpeed * Time.deltaTime);
            rigidbody.MoveRotation(newRot);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            move = false;
            StopAllCoroutines();
            // RandDeath is set before the trigger, so the Animator has the new value when Death
            // fires.
            animator.SetFloat("RandDeath", Random.value);
            animator.SetTrigger("Death");
            // The hit stops the wandering loop, and it restarts one second later.
            Invoke(nameof(InvokeStart),1f);
        }
    }

    private void InvokeStart()
    {
        StartCoroutine(ChangeState());
    }
}
