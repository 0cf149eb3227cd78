/*
 * Moves an effect object toward the current character after a random delay, then hides it with a
 * sound when it touches a Player-tagged collider once homing has begun. init sets the speed, delay
 * and facing and is called before each use.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {
    private Transform targetT;

    public float MoveSpeed = 0;
    public Vector3 m_targetPos;
    public Vector3 m_NormalPos = Vector3.zero;
    float tempTime = 0;
    bool istrigger = false;

    void Awake()
    {        
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        tempTime -= Time.deltaTime;

        if (tempTime <= 0)
        {
            // The target is read again every frame, so the effect follows the character as it
            // moves.
            targetT = CharacterManager.instance.GetCurrentCharacter().transform;

            m_targetPos = targetT.position;
            m_targetPos.y += 0.5f;
            m_NormalPos = (m_targetPos - transform.position).normalized;
            transform.position += m_NormalPos * Time.deltaTime * MoveSpeed;
            istrigger = true;
        }
    }
    public void init()
    {
        MoveSpeed = 7.0f;
        // Random.Range with int arguments yields 2 to 6, so the delay is 2.2 to 2.6 seconds.
        tempTime = (2.0f+Random.Range(2,7)*0.1f);
        istrigger = false;
        targetT = CharacterManager.instance.GetCurrentCharacter().transform;

        m_targetPos = targetT.position;
        Vector3 tempvec = m_targetPos - transform.position;
        tempvec.x += Random.Range(0, 30) * 0.1f;
        tempvec.z += Random.Range(0, 30) * 0.1f;
        transform.rotation = Quaternion.LookRotation(-tempvec, Vector3.up);
        m_targetPos.y += 0.5f;
        m_NormalPos = (m_targetPos - transform.position).normalized;
    }
    void OnTriggerEnter(Collider col)
    {

        // istrigger stays false during the delay, so contact before homing starts is ignored.
        if (col.transform.tag == "Player" && istrigger == true)
        {
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EATCOIN, false));
            gameObject.SetActive(false);
        }
    }
}
