/*
 * Drives a NavMeshAgent character that starts as a ragdoll, is moved to a spawn point and stood up
 * after 5 s, then follows the player 8 s later. Each frame Update measures the distance to
 * carEnterPos. Within 6 units, car-following overrides player-following. On arrival the character
 * snaps into place, triggers its enter-car animation, flags GameEndManager and disables this
 * script. Ragdoll and RagDollDisabled switch between the animated root collider and the
 * physics-driven child colliders and bodies, and keys 1 and 2 call them directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Ellie : MonoBehaviour
{

    /// <summary>
    /// GetComponentsInChildren also returns components on this object itself, so these arrays
    /// include m_Collider and m_Rigidbody.
    /// </summary>
    Collider[] colliders;
    Rigidbody[] rigidbodys;
    Collider m_Collider;
    Rigidbody m_Rigidbody;
    Animator anim;

    public Transform ellieSpawnPoint;
    public Transform playerPos;
    public Transform carEnterPos;

    bool follow;
    bool followCar;
    NavMeshAgent myAgent;
    float speed;
    float playerDist;
    float carEnterDist;
    void Start()
    {
        followCar = false;
        myAgent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();

        m_Collider = GetComponent<Collider>();
        m_Rigidbody = GetComponent<Rigidbody>();


        colliders = GetComponentsInChildren<Collider>();
        rigidbodys = GetComponentsInChildren<Rigidbody>();


        foreach (var col in colliders) {
            col.enabled = false;
        }
        foreach (var rg in rigidbodys) {
            rg.isKinematic = true;
        }
        // Turned back on after the loop because colliders includes the root collider, which the
        // loop has just disabled.
        m_Collider.enabled = true;

       StartCoroutine(EllieStarterRoutine());
    }

    private void Update() {
        carEnterDist = Vector3.Distance(transform.position, carEnterPos.position);
        // speed is applied one frame late, because it is assigned further down in this method.
        myAgent.speed = speed;

        // Entering the 6-unit range clears follow permanently; stepping back out sets followCar
        // false but does not restore follow.
        if (carEnterDist < 6f) {
            follow = false;
            followCar = true;
          
        }
        else {
            followCar = false;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            Ragdoll();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            RagDollDisabled();
        }
        if (follow) {
            playerDist = Vector3.Distance(transform.position, playerPos.position);
            myAgent.SetDestination(playerPos.position);
            // Inside 3 units the agent halts through speed 0 but keeps its destination updated.
            if (playerDist > 3f) {
                speed = 1.5f;
              
            }
            else {
                speed = 0;
              
            }
        }
      
        if (followCar) {
            myAgent.SetDestination(carEnterPos.position);
            // Arrival is within 1 unit. The agent is disabled before the transform is set, so it
            // cannot move the character back onto its own position.
            if (carEnterDist > 1f) {
                speed = 1.5f;
               
            }
            else {
                speed = 0;

                myAgent.enabled = false;

                transform.position = carEnterPos.position;
                transform.rotation = carEnterPos.rotation;
                anim.SetTrigger("entercar");
                m_Collider.enabled = false;

                FindObjectOfType<GameEndManager>().ellieEnterCar = true;
                // Disabling the component stops Update, so this arrival branch runs only once.
                enabled = false;
            }
        }

        // Exact float comparison holds because speed is only ever assigned the literals 1.5 and 0.
        if (speed == 1.5f) {
            anim.SetBool("walk", true);
        }
        else {
            anim.SetBool("walk", false);
        }
    }


    IEnumerator EllieStarterRoutine() {
        Ragdoll();

        yield return new WaitForSeconds(5f);

        // Keeps the current height and takes only X and Z from the spawn point.
        Vector3 spawnPosition = new Vector3(ellieSpawnPoint.position.x, transform.position.y, ellieSpawnPoint.position.z);

        transform.position = spawnPosition;


        RagDollDisabled();

        yield return new WaitForSeconds(8f);
        follow = true;
    }


    public void Ragdoll() {
        anim.enabled = false;

        m_Rigidbody.isKinematic = false;
        // Gravity is off on the root body while ragdolled; the child bodies keep their own gravity
        // settings.
        m_Rigidbody.useGravity = false;

        foreach (var col in colliders) {
            col.enabled = true;
        }
        foreach (var rg in rigidbodys) {
            rg.isKinematic = false;
        }
        // The root collider goes off last because the loop above re-enabled it along with the
        // children.
        m_Collider.enabled = false;
    }

    public void RagDollDisabled() {

        anim.enabled = true;

        m_Rigidbody.isKinematic = true;
        m_Rigidbody.useGravity = true;

        foreach (var col in colliders) {
            col.enabled = false;
        }
        foreach (var rg in rigidbodys) {
            rg.isKinematic = true;
        }
        m_Collider.enabled = true;

    }




}
