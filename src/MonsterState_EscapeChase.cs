/*
 * Moves the monster away from its target. On activation it samples escape points around itself on
 * the NavMesh, ranks them by how directly they point away from the target, and sends the
 * NavMeshAgent to one of them. Each frame StateUpdate waits for the path to be ready and then
 * switches to IDLE in any of three cases: the path has no first leg, either of two side-offset
 * rays along that leg hits the target's CharacterController within 5 units, or the monster is
 * within 0.3 of the path end. The three candidate lists are fields so that OnDrawGizmos can draw
 * the latest sampling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MonsterState_EscapeChase : MonsterState_Abstract
{
    // Member Variable Definitions----------------------------------
    private Vector3 DestPos;
    /// <summary>
    /// Holds candidates whose direction from the monster is within 60 degrees of straight away from
    /// the target (dot product at least 0.5). These are tried first, and the list is cleared and
    /// refilled by every GetDestPos call.
    /// </summary>
    private List<Vector3> ListPosPriority1 = new List<Vector3>();
    /// <summary>
    /// Holds candidates with a dot product from 0 up to 0.5, roughly sideways to the flight
    /// direction. They are used only when the first list is empty.
    /// </summary>
    private List<Vector3> ListPosPriority2 = new List<Vector3>();
    /// <summary>
    /// Holds candidates with a dot product from -0.8 up to 0, which lean partly back toward the
    /// target, as the last resort. Points below -0.8, about 143 degrees or more off the away
    /// direction, are dropped.
    /// </summary>
    private List<Vector3> ListPosPriority3 = new List<Vector3>();
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //======================================================
    // MonsterState_Abstract
    //======================================================
    public override void ActivateState()
    {
        base.ActivateState();
        // The agent has to be enabled before SetDestination below can use it; DeactivateState
        // disables it again.
        this.navMeshAgent.enabled = true;
        this.animator.SetFloat(this.hashData.paramChaseState, 1);      // Set blend chase speed
        // A stopping distance of 0.1 lets the agent end well inside the 0.3 arrival radius checked
        // in StateUpdate.
        this.navMeshAgent.stoppingDistance = 0.1f;
        // If no candidate qualified, this is Vector3.zero and the agent is sent toward the world
        // origin.
        this.DestPos = this.GetDestPos();
        this.navMeshAgent.SetDestination(this.DestPos);
        SetDirection();
    }
    /// <summary>
    /// Takes 16 samples at 22.5-degree steps around the monster, starting from the away-from-target
    /// direction. Each sample is 2 units out plus a random offset of up to 1 unit. Each is snapped
    /// to the NavMesh within 1 unit, kept only if its path is not partial, and bucketed by its dot
    /// product with the away direction. Returns a random entry from the best non-empty bucket.
    /// </summary>
    Vector3 GetDestPos()
    {
        uint iNumOfCandidates = 16;// 360/iNumOfCandidates = 22.5 degree
        float fDegree = 360.0f / iNumOfCandidates;
        // The rotation is applied after each sample, so 16 steps of 22.5 degrees about world up
        // bring the direction back to where it started.
        Quaternion qRotRight = Quaternion.AngleAxis(fDegree, Vector3.up);

        const float RADIUS = 1.0f;
        const float DISTANCE_TARGET = 2.0f;
        Vector3 v3NavMeshCandidatePos = Vector3.zero;

        // Vector From Target to Me normalized-------------------------------
        Vector3 V3V2Target = Vector3.Normalize(this.transform.position - target.transform.position);
        // This copy of the away direction is rotated each iteration, while V3V2Target stays fixed
        // as the scoring reference.
        Vector3 v3CandidatePoint = new Vector3(V3V2Target.x, V3V2Target.y, V3V2Target.z);
        Vector3 V3V2CandidatePos = Vector3.zero;
        float temp = 0.0f;
        NavMeshHit hit;
        NavMeshPath navMeshPath = new NavMeshPath();
        ListPosPriority1.Clear();
        ListPosPriority2.Clear();
        ListPosPriority3.Clear();
        for (int i = 0; i < iNumOfCandidates; i++)
        {
            // Example: with the monster at the origin and the target at (0,0,-5), the away
            // direction is (0,0,1). The first sample is then (0,0,2) shifted by a random point
            // inside a unit sphere.
            v3NavMeshCandidatePos = DISTANCE_TARGET * v3CandidatePoint + this.transform.position + Random.insideUnitSphere * RADIUS;
            // Rotating after building the sample makes the first candidate lie straight away from
            // the target.
            v3CandidatePoint = qRotRight * v3CandidatePoint;
            // Samples with no NavMesh point within 1 unit, or none in the agent's area mask, are
            // skipped.
            if (NavMesh.SamplePosition(v3NavMeshCandidatePos, out hit, 1f, navMeshAgent.areaMask))
            {
                // One NavMeshPath object is reused for every candidate, and only the status from
                // the latest calculation is read.
                NavMesh.CalculatePath(this.transform.position, hit.position, navMeshAgent.areaMask, navMeshPath);
                // Only a partial result rejects the candidate.
                if (navMeshPath.status != NavMeshPathStatus.PathPartial)
                {
                    // The score uses the direction to the snapped NavMesh point, not to the
                    // jittered sample.
                    V3V2CandidatePos = Vector3.Normalize(hit.position - this.transform.position);
                    temp = Vector3.Dot(V3V2Target, V3V2CandidatePos);
                    // A dot product of 0.5 means 60 degrees off the away direction. For example, a
                    // candidate 45 degrees off scores about 0.71 and lands in the first bucket.
                    if (temp >= 0.5f)
                    {
                        ListPosPriority1.Add(hit.position);
                    }
                    else if (temp >= 0.0f)
                    {
                        ListPosPriority2.Add(hit.position);
                    }
                    else if (temp >= (-0.8f))
                    {
                        ListPosPriority3.Add(hit.position);
                    }
                }
            }
        }

        // Buckets are tried from most outward to least, and a lower one is consulted only when
        // every better one is empty.
        if (ListPosPriority1.Count != 0)
        {
            return ListPosPriority1[Random.Range(0, ListPosPriority1.Count - 1)];
        }
        else if (ListPosPriority2.Count != 0)
        {
            return ListPosPriority2[Random.Range(0, ListPosPriority2.Count - 1)];
        }
        else if (ListPosPriority3.Count != 0)
        {
            return ListPosPriority3[Random.Range(0, ListPosPriority3.Count - 1)];
        }
        else
        {
            // This is returned when no sample qualified, and ActivateState still passes it to
            // SetDestination.
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Draws the candidate buckets from the latest sampling in green, blue and red by priority,
    /// plus the agent's current path as segments between its corners.
    /// </summary>
    void OnDrawGizmos()
    {
        // Draw Chase Candidate Position
        if (this.ListPosPriority1.Count > 0)
        {
            for (int i = 0; i < this.ListPosPriority1.Count; i++)
            {
                Gizmos.color = new Color(0.0f, 1.0f, 0.0f);
                Gizmos.DrawSphere(ListPosPriority1[i], 0.3f);
            }
        }
        if (this.ListPosPriority2.Count > 0)
        {
            for (int i = 0; i < this.ListPosPriority2.Count; i++)
            {
                Gizmos.color = new Color(0.0f, 0.0f, 1.0f);
                Gizmos.DrawSphere(ListPosPriority2[i], 0.3f);
            }
        }
        if (this.ListPosPriority3.Count > 0)
        {
            for (int i = 0; i < this.ListPosPriority3.Count; i++)
            {
                Gizmos.color = new Color(1.0f, 0.0f, 0.0f);
                Gizmos.DrawSphere(ListPosPriority3[i], 0.3f);
            }
        }

        // Draws one segment per pair of consecutive corners, so a path with fewer than two corners
        // draws nothing.
        for (int i = 0; i < navMeshAgent.path.corners.Length - 1; i++)
        {
            Gizmos.DrawLine(navMeshAgent.path.corners[i], navMeshAgent.path.corners[i + 1]);
        }
    }

    protected void SetDirection()
    {
        Vector3 v3Des = this.DestPos;

        //let's make it simple first
        Vector3 dir = v3Des - transform.position;
        dir.y = 0;
    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        // Resets the chase blend parameter that ActivateState set to 1.
        this.animator.SetFloat(this.hashData.paramChaseState, 0);
        this.navMeshAgent.enabled = false;
    }

    public override void StateUpdate()
    {
        base.StateUpdate();

        // While the path is still being computed its corners are not ready, so no check runs this
        // frame.
        if (navMeshAgent.pathPending)
        {
            return;
        }
        // Without a walkable leg there is nowhere to flee along, so the monster goes idle.
        if (navMeshAgent.path.corners.Length < 2)
        {
            ChangeState(E_MonsterState.IDLE);
            return;
        }

        Ray ray = new Ray();
        // Reads corners[1], which the checks above guarantee exists.
        ray.direction = Vector3.Normalize(navMeshAgent.path.corners[1] - navMeshAgent.path.corners[0]);
        // This is a horizontal sideways offset perpendicular to the first leg, scaled to the
        // target's CharacterController radius. It puts the two rays below on the left and right
        // edges of a corridor as wide as the target.
        Vector3 gap = Vector3.Normalize(Vector3.Cross(Vector3.up, ray.direction)) * target.GetComponent<CharacterController>().radius;

        // The rays start 0.5 above the first corner of the path.
        ray.origin = new Vector3(navMeshAgent.path.corners[0].x, navMeshAgent.path.corners[0].y + 0.5f, navMeshAgent.path.corners[0].z) + gap;

        RaycastHit hit;

        // CharacterController.Raycast tests only that controller's collider, so only the target is
        // detected, up to 5 units along the first leg.
        if (target.GetComponent<CharacterController>().Raycast(ray, out hit, 5.0f))
        {
            ChangeState(E_MonsterState.IDLE);
            return;
        }

        ray.origin = new Vector3(navMeshAgent.path.corners[0].x, navMeshAgent.path.corners[0].y + 0.5f, navMeshAgent.path.corners[0].z) - gap;

        if (target.GetComponent<CharacterController>().Raycast(ray, out hit, 5.0f))
        {
            ChangeState(E_MonsterState.IDLE);
            return;
        }

        // Arrival is measured to where the computed path ends, which can differ from DestPos if
        // the path stops short of it.
        if (0.3f > Vector3.Distance(navMeshAgent.pathEndPosition, this.transform.position))
        {
            //다음 스테이트
            ChangeState(E_MonsterState.IDLE);
            return;
        }
    }
}
