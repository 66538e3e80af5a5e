/*
 * Provides a simpler joystick controller. While the stick is pressed, Update moves the object
 * along its local forward at speed and turns it toward the stick angle, either eased with Slerp or
 * snapped. The new position is recorded in movementTargetPosition. Move offers a Rigidbody-based
 * alternative, and the Animator state hashes are computed once for the whole class.
 */
using UnityEngine;

public class CtlPlayer : MonoBehaviour
{
    public float speed = 6f;

    public JoystickTouchZone MyStick;
    public UIGameButton _Abutton;
    public UIGameButton _Bbutton;

    public GameObject floorPlane;

    public Vector3 movementTargetPosition;
    public Vector3 attackPos;
    public Vector3 lookAtPos;

    public bool SlerpMode = true;

    [Header("- Attribute -")]
    public bool _IsDie = false;
    public bool _ModeGOD = false;

    Animator _Anim;

    RaycastHit hit;
    Vector3 movement;
    Rigidbody playerRigidbody;
    Ray ray;

    GameObject _EnemyTarget;
    GameObject _FolderBullet;

    public float _MaxFireDelay = 0.5f;
    /// <summary>
    /// Start resets this to _MaxFireDelay, and Update counts it down each frame.
    /// </summary>
    float _FireDelay = 1f;

    [Header("- Attack Pos -")]
    public Transform _POS_FIRE;
    public Transform _POS_METEOR;

    void Awake()
    {
        _Anim = GetComponent<Animator>();
        playerRigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
        _FireDelay = _MaxFireDelay;
        movementTargetPosition = transform.position;
    }


    void Update()
    {
        _FireDelay -= Time.deltaTime;

        if (MyStick.isClick)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            movementTargetPosition = transform.position;
            if (SlerpMode)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(MyStick.Degree, Vector3.up), Time.deltaTime * 2f);
            }
            else
            {
                transform.rotation = Quaternion.AngleAxis(MyStick.Degree, Vector3.up);
            }
        }
    }

    /// <summary>
    /// Normalizes the input so diagonals are no faster: h 1 and v 1 become about 0.71 on each axis,
    /// times speed and frame time. MovePosition then moves the body there in world space.
    /// </summary>
    void Move(float h, float v)
    {
        movement.Set(h, 0f, v);

        movement = movement.normalized * speed * Time.deltaTime;

        playerRigidbody.MovePosition(transform.position + movement);
    }

    static int State_Idle = Animator.StringToHash("Base Layer.Idle");
    static int State_Die = Animator.StringToHash("Base Layer.Die");
    static int State_Run = Animator.StringToHash("Base Layer.Run");
    static int State_Attack = Animator.StringToHash("Base Layer.Attack");
}
