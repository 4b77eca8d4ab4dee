/*
 * Controls the runner. Update reads keys and sets flags, and FixedUpdate applies them to the
 * Rigidbody2D, so input is caught every frame while velocity is set on the physics step. The
 * horizontal position follows health: ChangeHealth clamps it to 0–10, and ChangeXPos steers toward
 * x = (health − 10) × 0.5. Two downward foot rays decide grounding, which gates the first jump and
 * the double jump. Falling below y = -7 or touching a Boss-tagged trigger calls GameOver once,
 * guarded by isDie.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int health;
    public float targetX;
    public float speed;
    private Rigidbody2D rig;
    private CapsuleCollider2D standColl;
    private Animator anim;
    public float jumpForce;
    public float twiceJumpForce;
    public bool doJump;
    public bool doTwiceJump;
    public bool doSpeedDown;
    public bool doMoveForward;
    public bool doMoveBack;
    public bool isCanTwiceJump;
    public bool isDie;
    public bool isSquatSoundPlayed;

    public Transform footTrans1;
    public Transform footTrans2;
    public float footRayDis = 0.1f;
    public RaycastHit2D footOnGround1;
    public RaycastHit2D footOnGround2;
    public LayerMask groundLayer;

    private void Start()
    {
        health = MonoSingleton<MainManager>.GetInstance().startHealth;
        rig = GetComponent<Rigidbody2D>();
        standColl = GetComponent<CapsuleCollider2D>();
        anim = GetComponent<Animator>();
        //初始化health和range，站定位置
        transform.position = new Vector3(targetX = (health - 10) * 0.5f, 0, 0);
    }

    private void Update()
    {
        //测足部
        footOnGround1 = Physics2D.Raycast(footTrans1.position, -Vector2.up, footRayDis, groundLayer);
        footOnGround2 = Physics2D.Raycast(footTrans2.position, -Vector2.up, footRayDis, groundLayer);

        Debug.DrawLine(footTrans1.position, footTrans1.position + (-Vector3.up) * footRayDis, Color.red);
        Debug.DrawLine(footTrans2.position, footTrans2.position + (-Vector3.up) * footRayDis, Color.red);

        // Both rays must hit to close the double-jump window; a single hit, checked next, is
        // enough to start a first jump.
        if (footOnGround1 && footOnGround2 == true)
        {
            isCanTwiceJump = false;
            anim.SetBool("jump", false);
        }
        //在地面上
        if ((footOnGround1 || footOnGround2) == true)
        {
            anim.SetBool("twiceJump", false);
            if (Input.GetKeyDown(KeyCode.W))
            {
                doJump = true;
            }
        }
        //不在地面上可以二段跳
        if (isCanTwiceJump == true && Input.GetKeyDown(KeyCode.W))
        {
            doTwiceJump = true;
        }

        Squat();

        // Steering is skipped while sliding, so the approach flags and the zeroed x velocity don't
        // override the slide velocity.
        if (!doSpeedDown)
        {
            ChangeXPos();
        }

        if (transform.position.y <= -7f && !isDie)
        {
            MonoSingleton<GameManager>.GetInstance().GameOver();
            isDie = true;
        }
    }

    private void FixedUpdate()
    {
        //一段跳
        if (doJump)
        {
            SingletonBase<AudioMgr>.GetInstance().PlaySound("跳跃");
            // The force is scaled by fixedDeltaTime; with a 0.02 step, a jumpForce of 500 gives an
            // upward speed of 10.
            rig.velocity = new Vector2(rig.velocity.x, jumpForce * Time.fixedDeltaTime);
            MonoSingleton<GameManager>.GetInstance().jumpNum++;
            doJump = false;
            isCanTwiceJump = true;
            anim.SetBool("jump", true);
        }
        //二段跳
        if (doTwiceJump)
        {
            SingletonBase<AudioMgr>.GetInstance().PlaySound("跳跃");
            rig.velocity = new Vector2(rig.velocity.x, twiceJumpForce * Time.fixedDeltaTime);
            MonoSingleton<GameManager>.GetInstance().jumpNum++;
            doTwiceJump = false;
            isCanTwiceJump = false;
            anim.SetBool("twiceJump", true);
        }
        //滑铲
        if (doSpeedDown)
        {
            // At a 0.02 step this is 1.4 to the left and 20 down, which presses the player onto
            // the ground while it drifts back.
            rig.velocity = new Vector2(-70 * Time.fixedDeltaTime, -1000 * Time.fixedDeltaTime);
            // The slide sound plays once a slide; EndSquat lets the next slide play it again.
            if (!isSquatSoundPlayed)
            {
                SingletonBase<AudioMgr>.GetInstance().PlaySound("滑铲");
                isSquatSoundPlayed = true;
            }
        }

        //不再滑铲才可以前进
        if (!doSpeedDown)
        {
            DoMoveForward();
        }
    }

    //随着health改变targetx并移动到目标位置
    public void ChangeXPos()
    {
        // A 0.1 dead zone ends steering once close. For example, health 8 gives a target of -1: at
        // x -1.05 the x velocity is zeroed, and at x -1.5 doMoveForward is set.
        targetX = (health - 10) * 0.5f;

        if (Mathf.Abs(transform.position.x - targetX) >= 0.1f)
        {
            if (transform.position.x < targetX)
            {
                doMoveForward = true;
            }
            else
            {
                doMoveForward = false;
            }

            if (transform.position.x > targetX)
            {
                doMoveBack = true;
            }
            else
            {
                doMoveBack = false;
            }
        }
        else
        {
            rig.velocity = new Vector2(0, rig.velocity.y);
            doMoveBack = false;
            doMoveForward = false;
        }
    }

    public void DoMoveForward()
    {
        if (doMoveForward)
        {
            // At most one flag is true after ChangeXPos; if neither is set, the x velocity is left
            // as it is.
            rig.velocity = new Vector2(speed * Time.fixedDeltaTime, rig.velocity.y);
        }
        if (doMoveBack)
        {
            rig.velocity = new Vector2(-speed * Time.fixedDeltaTime, rig.velocity.y);
        }
    }

    public void Squat()
    {
        // Holding S reapplies the slide every frame, and the release frame calls EndSquat, which
        // counts one squat per release.
        if (Input.GetKey(KeyCode.S))
        {
            DoSquat();
        }
        else if (Input.GetKeyUp(KeyCode.S))
        {
            EndSquat();
        }
    }

    public void ChangeHealth(int num)
    {
        // For example, health 10 plus bread stays at 10 and 0 minus beer stays at 0, which keeps
        // targetX between -5 and 0.
        health += num;
        if (health > 10)
        {
            health = 10;//最大值
        }
        if (health < 0)
        {
            health = 0;
        }
        SingletonBase<UIManager>.GetInstance().GetPanel<GamePanel>("GamePanel").UpdateUI();
    }

    public void DoSquat()
    {
        // The standing capsule is off for the whole slide, and EndSquat turns it back on.
        standColl.enabled = false;
        anim.SetBool("isSquat", true);
        doSpeedDown = true;
    }

    public void EndSquat()
    {
        MonoSingleton<GameManager>.GetInstance().squatNum++;
        standColl.enabled = true;
        doSpeedDown = false;
        isSquatSoundPlayed = false;
        anim.SetBool("isSquat", false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Item")
        {
            collision.GetComponent<Item>().BeEat();
        }

        // Boss contact ends the run the same way a fall does, only once.
        if (collision.tag == "Boss" && !isDie)
        {
            MonoSingleton<GameManager>.GetInstance().GameOver();
            isDie = true;
        }
    }
}
