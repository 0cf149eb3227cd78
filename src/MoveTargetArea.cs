/*
 * Marks a trigger zone that reports its number to the stage manager when a matching collider
 * enters, and that locates a destination point and snaps it to the ground.
 */
using UnityEngine;

public class MoveTargetArea : MonoBehaviour
{
    public int targetNumber = 0;
    public Transform destPositon { get; set; }
    public StageManager stageMgr { get; set; }
    private bool isAllocate = false;

    #region Unity Frame Loop
    #region OnTriggerEnter
    private void OnTriggerEnter(Collider col)
    {
        // Tags are compared case-insensitively with the manager's own tag, and any other collider
        // is ignored.
        if (col.tag.ToLower() != stageMgr.tag.ToString().ToLower())
        {
            return;
        }

        stageMgr.UpdateMoveTarget(targetNumber);
    }
    #endregion
    #endregion

    #region Private Method
    public void SetDestPosition()
    {
        // The lookup tries DestPosition, then DestPosition_ plus targetNumber, then falls back to
        // this transform, so it must run before AllocateTargetPositon.
        destPositon = this.gameObject.transform.Find("DestPosition");
        if (destPositon == null)
        {
            destPositon = this.gameObject.transform.Find("DestPosition" + "_" + targetNumber);
            if (destPositon == null)
            { 
                destPositon = this.gameObject.transform;
            }
        }
    }

    public void AllocateTargetPositon()
    {
        if(isAllocate)
        {
            return;
        }
        // The cast goes 10 units down on the map collider layer, and only a hit snaps Y and sets
        // isAllocate, so a miss can retry.
        if (Physics.Raycast(destPositon.position, -Vector3.up, out RaycastHit hit, 10f, (1 << LayerMask.NameToLayer("MMO_Map_Collider"))))
        {
            Vector3 pos = new Vector3(destPositon.position.x, hit.point.y, destPositon.position.z);
            destPositon.position = pos;
            isAllocate = true;
        }
    }
    #endregion
}
