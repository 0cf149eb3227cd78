using UnityEngine;

public class SpawnArea : MonoBehaviour {
    
    public SpawnPositionGroup positionGroup;//실제 캐릭터가 소환될 위치의 그룹
    public E_TagDefine targetTag;//소환되어 들어와야할 캐릭터
    bool isStay = false;//AI가 해당 존에 들어온 상태인가?

    public bool CheckArea()
    {
        return isStay;
    }

    public void OnTriggerEnter(Collider col)
    {
        // The tag and enum name are compared without regard to case, so the enum value spelling
        // has to match the tag only up to case.
        if (col.tag.ToLower() != targetTag.ToString().ToLower()) { return; }

        // A single flag rather than a count: if two matching colliders are inside, the first to
        // leave clears it.
        isStay = true;
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.tag.ToLower() != targetTag.ToString().ToLower()) { return; }

        isStay = false;
    }
}
