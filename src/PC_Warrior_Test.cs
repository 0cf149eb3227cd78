/*
 * Moves a test character from keyboard axes or, when none are pressed, from the JoystickManager's
 * joystick. It has no navigation, camera rotation or support-mode checks. Start hides the
 * "root_bone" child, and Update calls MoveInput every frame. MoveInput uses Move and LookDirection
 * to step and turn the CharacterController at a default speed of 4.
 */
using UnityEngine;

public class PC_Warrior_Test : MonoBehaviour
{
    private Animator animator;
    private CharacterController controller;

    public float moveSpeed = 4f;
    public float rotationSpeed = 15;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
    }

    private void Start()
    {
        Transform RootBone = transform.Find("root_bone");
        if (RootBone != null)
        {
            RootBone.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        MoveInput();
    }

    public Vector2 GetInputDirection()
    {
        Vector2 _inputDir = Vector2.zero;
        _inputDir.x = Input.GetAxis("Horizontal");
        _inputDir.y = Input.GetAxis("Vertical");
        if (_inputDir != Vector2.zero)
        {
            return _inputDir;
        }
        else
        {
            // Keyboard wins whenever any axis is non-zero; the joystick is read only if it exists,
            // and its direction is normalized.
            if (JoystickManager.joystick != null)
            {
                _inputDir = JoystickManager.joystick.JSK_Direction.normalized;
                if (_inputDir != Vector2.zero)
                {
                    return _inputDir;
                }
            }
        }
        return Vector2.zero;

    }
    /// <summary>
    /// Returns true when the character moved this frame, with the Animator's "Move" flag set to
    /// match.
    /// </summary>
    protected bool MoveInput()
    {
        Vector2 dir = GetInputDirection();
        if (dir != Vector2.zero)
        {
            Move(dir);
            Quaternion quaternion = LookDirection(dir);
            transform.rotation = Quaternion.Lerp(transform.rotation, quaternion, rotationSpeed * Time.deltaTime);
            animator.SetBool("Move", true);
            return true;
        }
        else 
        {
            animator.SetBool("Move", false);
        }
        return false;
    }

    // 이동
    public void Move(Vector2 direct)
    {
        Vector3 dir = new Vector3(direct.x, 0, direct.y);
        // At moveSpeed 4 and 60 fps the horizontal step is about 0.067 units; gravity is added as
        // a fixed per-frame drop.
        Vector3 moveForce = dir.normalized * moveSpeed * Time.deltaTime;
        moveForce += Physics.gravity * Time.deltaTime;

        controller.Move(moveForce);
    }
    // 향하는 방향을 전달한다.
    public Quaternion LookDirection(Vector3 dir)
    {
        // Input y maps to world Z; this is called only with non-zero input, as LookRotation needs.
        Vector3 _dir = new Vector3(dir.x, 0, dir.y); // 벡터 변환
        Quaternion quaternion = Quaternion.LookRotation(_dir, Vector3.up); // LookRotation를 이용해서 오브젝트의 방향(forward)을 변경한다.
        return quaternion;
    }
}
