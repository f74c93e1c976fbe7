/*
 * Drives a ball that moves on a flat plane at a fixed speed, damages bricks, is steered by the
 * paddle and side walls, and switches into bomb, smash and flash modes. A caller uses Init to load
 * stats, reset to park the ball on the paddle, and fire to launch it along startVelocity. After
 * that, OnCollisionEnter and OnCollisionExit reshape the velocity, and Update rescales it to
 * ballSpeed every frame. The mode flags IsBombBall and IsSmashBall live on the GameManager
 * singleton, which this class both reads and clears. Most effect objects are instantiated on first
 * use and then moved and replayed. Camera shakes play TweenPosition components on the main camera,
 * chosen by their tweenGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;
using MyDebuger;

public class Ball : MonoBehaviour
{
    private Vector3 originalPosition;//inital pos

    public Vector3 startVelocity = new Vector3(1, 0, 1);//the initial direction of travel (with _RigidBody)
    public float initialSpeed = 35.0f;
    public float ballSpeed = 35.0f;
    /// <summary>
    /// clampSpeed keeps ballSpeed between this and maxBallSpeed after every change, so the default
    /// initialSpeed of 35 starts inside the 30..60 range.
    /// </summary>
    public float minBallSpeed = 30.0f;//in case the ball rebounds twice..
    public float maxBallSpeed = 60.0f;
    /// <summary>
    /// Added to ballSpeed on every brick hit through OnSpeedChange; Init loads it from the config
    /// row.
    /// </summary>
    public float SpeedRisePerCollision = 0f;
    /// <summary>
    /// Normalized travel direction, stored after fire, after each collision exit and after
    /// retargeting; OnCollisionExit reads it to judge how shallow the approach to a side wall was.
    /// </summary>
    public Vector3 lastVelocity;

    private Rigidbody _rb;
    private bool _ballInPlay = false;
    /// <summary>
    /// Together with _ballInPlay, this gates collision handling and movement; fire sets it and
    /// reset and hide clear it.
    /// </summary>
    public bool _ballFired = false;//shoot the ball
    /// <summary>
    /// Added to DamagePerHit before DamageRate scales the sum, e.g. DamageRate 1, DamagePerHit 1
    /// and ExtraDamage 0.5 deal 1.5 per hit.
    /// </summary>
    public float ExtraDamage = 0f;

    Camera mainCamera;
    GameObject bombBall;
    GameObject ballEffect;
    GameObject bombEffect;
    GameObject smashBall;
    GameObject smashCollider;
    GameObject flashStart;
    GameObject flashEnd;
    Vector3 flashVelocity;
    Vector3 flashTargetPos;

    GameObject splitEffect;

    /// <summary>
    /// These latches make the shake tweens capture their from/to endpoints only on their first
    /// play; later shakes replay those same endpoints.
    /// </summary>
    private bool bombCamera;
    private bool smashCamera;
    private TweenPosition[] tweenPositions;

    public int BallLevel = 1;
    public float DamagePerHit = 1f;
    public float DamageRate = 1f;
    /// <summary>
    /// Multiplier for bomb splash damage, so a 1.5 hit becomes 2.25 on every brick in the blast.
    /// </summary>
    float bombDamage = 1.5f;

    public float endTime = 0f;
    /// <summary>
    /// Original particle start sizes captured in playEffect, in the order GetComponentsInChildren
    /// returns them. It is filled only on high or mid system levels, the same condition under which
    /// SetBallSmall and SetBallBig read it.
    /// </summary>
    private float[] startSize;

    private float minBounceAngle = 20.0f;
    private float maxBounceAngle = 30.0f;

    public bool addTime = false;
    private bool m_hasHitPaddle = false;
    private int m_badBounceCountHorizontal = 0;
    private int m_badBounceCountVertical = 0;

    public int badBounceLayer = 11;
    public int timesBeforeCorrectingBadBounce = 2;

    /// <summary>
    /// Runs before Start, so ballSpeed begins at the inspector value of initialSpeed.
    /// </summary>
    void Awake()
    {
        _rb = GetComponent<Rigidbody>();
        ballSpeed = initialSpeed;
    }

    /// <summary>
    /// playEffect runs here and uses BallLevel, so Init must set the level before Start for the
    /// effect to match it. The ball is then placed 0.1 above the paddle and 1.1 ahead of it in z.
    /// </summary>
    void Start()
    {
        playEffect();

        mainCamera = Camera.mainCamera;
        // The camera shake methods index this array, so they depend on Start having run.
        tweenPositions = mainCamera.GetComponents<TweenPosition>();

        Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
        if (paddle)
        {
            Vector3 startPos = transform.position;
            startPos.x = paddle.transform.position.x;
            startPos.y = paddle.transform.position.y + 0.1f;
            startPos.z = paddle.transform.position.z + 1.1f;
            transform.position = startPos;
            originalPosition = startPos;
        }
    }

    /// <summary>
    /// Loads stats from the config row. speed_raise is text with a dot, read whatever the device's
    /// locale, and float.Parse throws on a malformed value. ballSpeed is not reset here, so a new
    /// initialSpeed only applies after Awake or reset.
    /// </summary>
    public void Init(jalriNor.Excel.BallInfo info)
    {
        BallLevel = info.lv;
        DamagePerHit = info.damage;
        initialSpeed = info.initial_speed;
        SpeedRisePerCollision = float.Parse(info.speed_raise, System.Globalization.CultureInfo.InvariantCulture);
        maxBallSpeed = info.max_speed;
    }

    /// <summary>
    /// Returns true when the contact lies within the paddle's x span (centre ± size/2) and behind
    /// its centre in z. For example, with size 4, an offset of (1, 0, -0.2) is bad and (2.5, 0,
    /// -0.2) is not. A bad hit skips the steering branch and falls through to the small speed bump.
    /// </summary>
    bool isBadPaddeHit(Paddle paddle, Vector3 hitPos)
    {
        Vector3 delta = hitPos - paddle.transform.position;

        if (delta.x > -paddle.size / 2 && delta.x < paddle.size / 2 && delta.z < 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ignores all contacts until the ball is both in play and fired. It then picks a sound by
    /// layer and applies damage, steering or a speed bump. Last, it restarts the endTime timer that
    /// Update uses to retarget.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (!_ballInPlay || !_ballFired)
        {
            return;
        }

        Brick brick = collision.gameObject.GetComponent<Brick>();
        Paddle paddle = collision.gameObject.GetComponent<Paddle>();

        //play sound(hit effect)
        if (collision.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            SoundManager.Instance.PlayEffect(SoundURL.HIT_WALL, Vector3.zero);
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Brick"))
        {
            if (brick)
            {
                if (GameManager.GetInstance().IsBombBall)
                {
                    SoundManager.Instance.PlayEffect(SoundURL.SKILL_BOMB, Vector3.zero);
                }
                else
                {
                    SoundManager.Instance.PlayEffect(SoundURL.GetBrickSound(brick.BuildingID), Vector3.zero);
                }
            }
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Paddle"))
        {
            SoundManager.Instance.PlayEffect(SoundURL.HIT_WALL, Vector3.zero);
            if (paddle)
            {
                paddle.HitEffect();
            }
        }

        if (brick)
        {
            // With DamageRate 2, DamagePerHit 1 and ExtraDamage 0, a normal hit deals 2 and a bomb
            // deals 3 to each brick.
            float damage = DamageRate * (DamagePerHit + ExtraDamage);
            if (GameManager.GetInstance().IsBombBall)
            {
                PlayBombCameraEffect();

                // In this branch the struck brick gets no separate OnHit; it is damaged only if
                // its collider falls inside this 5-unit sphere and is tagged "brick".
                Collider[] activeBricks = Physics.OverlapSphere(transform.position, 5.0f);
                for (int i = 0; i < activeBricks.Length; i++)
                {
                    if (activeBricks[i].gameObject.tag.Equals("brick"))
                    {
                        Brick brickOne = activeBricks[i].GetComponent<Brick>();
                        if (brickOne)
                        {
                            // A splash hit passes the brick's own position and false, whereas a
                            // direct hit passes the contact point and true.
                            brickOne.OnHit(brickOne.gameObject.transform.position, damage * bombDamage, false);
                            brickOne.ActOnBallWhileHit(this);
                        }
                    }
                }

                // Restores the normal ball visuals that ShowBombBall hid.
                if (ballEffect)
                {
                    MeshRenderer meshRenderer = ballEffect.GetComponent<MeshRenderer>();
                    if (meshRenderer)
                    {
                        meshRenderer.enabled = true;
                    }
                    TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
                    if (trailRenderer)
                    {
                        trailRenderer.enabled = true;
                    }
                    for (int i = 0; i < ballEffect.transform.childCount; i++)
                    {
                        ballEffect.transform.GetChild(i).gameObject.SetActiveRecursively(true);
                    }
                }
                if (bombBall)
                {
                    Destroy(bombBall);
                }

                if (!bombEffect)
                {
                    bombEffect = Instantiate(EffectPool.GetInstance().bombEffect) as GameObject;
                }
                bombEffect.transform.position = transform.position;
                ParticleSystem particleSystem = bombEffect.GetComponent<ParticleSystem>();
                if (particleSystem)
                {
                    particleSystem.Play();
                }
                // The bomb is single-use: clearing the flag makes the next brick hit normal again.
                GameManager.GetInstance().IsBombBall = false;
            }
            else
            {
                brick.OnHit(collision.contacts[0].point, damage, true);
                brick.ActOnBallWhileHit(this);
            }

            // This speed rise applies after both bomb and normal brick hits, and the result is
            // clamped.
            OnSpeedChange(SpeedRisePerCollision);
		}
		else if (paddle && !isBadPaddeHit(paddle, collision.contacts[0].point))
        {
            m_hasHitPaddle = true;

            // The contact's x offset is divided by half the collider width, giving about -1..1, so
            // the outgoing direction is turned up to 45° from +z. A hit at the right edge gives
            // fraction 1 and AngleAxis(45, up) * forward = (0.71, 0, 0.71); a centre hit goes
            // straight along +z.
            ContactPoint contact = collision.contacts[0];
            var relative = (contact.point - paddle.transform.position).x;
            var fraction = relative / (paddle.gameObject.collider.bounds.size.x / 2);
            var angle = -fraction * 45;
            var dir = Quaternion.AngleAxis(-angle, Vector3.up) * Vector3.forward;

            rigidbody.velocity = dir.normalized * ballSpeed; // modify direction and not speed
            GameManager gm = GameManager.GetInstance();
            if (gm != null)
            {
                // The ball that last bounced off the paddle becomes the GameManager's LeaderBall.
                gm.LeaderBall = this;
            }
        }
        else
        {
            // Walls, bad paddle hits and any other contact nudge the speed up by 0.05, still
            // clamped.
            OnSpeedChange(0.05f);
        }

        endTime = 0;
        addTime = true;
    }

    /// <summary>
    /// Corrects shallow bounces off the side walls, which are matched by collider name. If the
    /// approach was within 30° of the wall normal's axis, the new direction is set 10° steeper than
    /// that angle, keeping the sign of z. For example, an approach at 20° to the left wall while
    /// moving +z becomes AngleAxis(-30, up) * right, heading right and up at 30°.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        if (!_ballFired)
        {
            return;
        }

        if (col.collider.name.Equals("Collider_left") || col.collider.name.Equals("Wall_left_bottom"))
        {
            float angle = Vector3.Angle(-lastVelocity, Vector3.right);
            if (angle < 30)
            {
                if (lastVelocity.z > 0)
                {
                    Vector3 dir = Quaternion.AngleAxis(-(angle + 10), Vector3.up) * Vector3.right;
                    rigidbody.velocity = dir.normalized * ballSpeed;
                }
                else
                {
                    Vector3 dir = Quaternion.AngleAxis(angle + 10, Vector3.up) * Vector3.right;
                    rigidbody.velocity = dir.normalized * ballSpeed;
                }
            }
        }
        else if (col.collider.name.Equals("Collider_right") || col.collider.name.Equals("Wall_right_bottom"))
        {
            float angle = Vector3.Angle(-lastVelocity, Vector3.left);
            if (angle < 30)
            {
                if (lastVelocity.z > 0)
                {
                    Vector3 dir = Quaternion.AngleAxis(angle + 10, Vector3.up) * Vector3.left;
                    rigidbody.velocity = dir.normalized * ballSpeed;
                }
                else
                {
                    Vector3 dir = Quaternion.AngleAxis(-(angle + 10), Vector3.up) * Vector3.left;
                    rigidbody.velocity = dir.normalized * ballSpeed;
                }
            }
        }
        // Recorded after any correction, so the next wall exit compares against the direction
        // actually leaving this contact.
        lastVelocity = rigidbody.velocity.normalized;
    }

    #region change the direction of the ball
    /// <summary>
    /// Restarting by name means repeated calls within 0.1 s collapse into a single retarget.
    /// </summary>
    public void ChangeBall()
    {
        StopCoroutine("ChangeBallDirection");
        StartCoroutine("ChangeBallDirection");
    }

    /// <summary>
    /// After 0.1 s, aims the ball in the xz plane straight at a random brick at the current
    /// ballSpeed; with no bricks left it does nothing.
    /// </summary>
    IEnumerator ChangeBallDirection()
    {
        yield return new WaitForSeconds(0.1f);
        if (GameManager.GetInstance().GetBrickCount() > 0)
        {
            Vector3 targetPos = GameManager.GetInstance().GetRandomBrick();

            Vector3 direction = new Vector3(targetPos.x - transform.position.x, 0, targetPos.z - transform.position.z);
            rigidbody.velocity = direction.normalized * ballSpeed;

            lastVelocity = rigidbody.velocity.normalized;
        }
    }
    #endregion

    /// <summary>
    /// Deactivating the hierarchy also stops this component's Update and collisions until
    /// setInPlay(true).
    /// </summary>
    public void setInPlay(bool inPlay)
    {
        _ballInPlay = inPlay;
        gameObject.SetActiveRecursively(inPlay);
    }

    public bool isBallInPlay()
    {
        return _ballInPlay;
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// Uses the same paddle offsets as Start but leaves originalPosition untouched.
    /// </summary>
    public void ResetPosition()
    {
        Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
        if (paddle)
        {
            Vector3 startPos = transform.position;
            startPos.x = paddle.transform.position.x;
            startPos.y = paddle.transform.position.y + 0.1f;
            startPos.z = paddle.transform.position.z + 1.1f;

            transform.position = startPos;
        }
    }

    /// <summary>
    /// Velocity and speed are reset only when the body is not kinematic. The trail is turned back
    /// on 0.3 s later, after hide turned it off. setInPlay(true) must come before StartCoroutine,
    /// because coroutines cannot start on an inactive object.
    /// </summary>
    public void reset()
    {
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;

            ballSpeed = initialSpeed;
        }
        
        setInPlay(true);
        m_hasHitPaddle = false;

        _ballFired = false;

        ResetPosition();

        if (ballEffect)
        {
            TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
            if (trailRenderer)
            {
                StartCoroutine(ShowTrail(trailRenderer));
            }
        }
    }

    IEnumerator ShowTrail(TrailRenderer trailRenderer)
    {
        yield return new WaitForSeconds(0.3f);
        trailRenderer.enabled = true;
    }

    /// <summary>
    /// Disables the collider and deactivates the ball. It also clears the global bomb flag and ends
    /// any smash mode, so GameManager state is reset as well as this ball.
    /// </summary>
    public void hide()
    {
        collider.enabled = false;
        setInPlay(false);
        m_hasHitPaddle = false;
        _ballFired = false;

        ResetPosition();

        if (GameManager.GetInstance().IsBombBall)
        {
            GameManager.GetInstance().IsBombBall = false;
            if (ballEffect)
            {
                MeshRenderer meshRenderer = ballEffect.GetComponent<MeshRenderer>();
                if (meshRenderer)
                {
                    meshRenderer.enabled = true;
                }
                TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
                if (trailRenderer)
                {
                    trailRenderer.enabled = true;
                }
            }
            if (bombBall)
            {
                Destroy(bombBall);
            }
        }

        if (smashCollider)
        {
            SmashBallEnd();
        }

        if (ballEffect)
        {
            TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
            if (trailRenderer)
            {
                trailRenderer.enabled = false;
            }
        }
    }

    public void SetStartVelocity(Vector3 vel)
    {
        startVelocity = vel;
    }

    /// <summary>
    /// Launches only once per reset. If the game is already over, _ballFired is still set without
    /// any velocity, so later fire calls do nothing until reset.
    /// </summary>
    public void fire()
    {
        if (_ballFired)
        {
            return;
        }

        collider.enabled = true;

        GameManager gm = GameManager.GetInstance();
        if (gm && !gm.IsGameOver())
        {
            rigidbody.isKinematic = false;
            rigidbody.velocity = startVelocity.normalized * ballSpeed;
            lastVelocity = startVelocity.normalized; // for wall bounce..
        }

        _ballFired = true;
    }

    /// <summary>
    /// Runs every frame. It zeroes the velocity while the ball is not in play or not fired, drops
    /// any vertical component, rescales to ballSpeed and pins the height to 0.62. A zero velocity
    /// normalizes to zero, so a stopped ball stays stopped. The height is pinned even when the body
    /// is kinematic.
    /// </summary>
    void moveAtConstantSpeed()
    {
        if (!rigidbody.isKinematic)
        {
            if (!_ballInPlay || !_ballFired)
            {
                rigidbody.velocity = Vector3.zero;
            }
        }
        
        // flatten velocity vector
        Vector3 newVelocity = rigidbody.velocity;
        newVelocity.y = 0;

        // maintain consistent speed
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = newVelocity.normalized * ballSpeed;
        }

        // reset height
        rigidbody.position = new Vector3(rigidbody.position.x, 0.62f, rigidbody.position.z);
    }

    /// <summary>
    /// For example, 59.98 + 0.05 = 60.03 is clamped to 60.
    /// </summary>
    void clampSpeed()
    {
        ballSpeed = Mathf.Clamp(ballSpeed, minBallSpeed, maxBallSpeed);
    }

    void OnSpeedChange(float change)
    {
        ballSpeed += change;
        clampSpeed();
    }

    /// <summary>
    /// Public counterpart of OnSpeedChange, with the same clamping.
    /// </summary>
    public void SpeedUp(float inc)
    {
        ballSpeed += inc;
        clampSpeed();
    }

    /// <summary>
    /// gm is dereferenced here without a null check, so a GameManager instance must exist while a
    /// fired ball updates.
    /// </summary>
    void Update()
    {
        GameManager gm = GameManager.GetInstance();

        if(_ballFired)
        {
            // While the ball is in the z band -24.5..-23.5, it records which third it is falling
            // through: x < -3 gives 0.25, x > 3 gives 0.75, otherwise 0.5.
            if (transform.position.z > -24.5f)
            {
                if (transform.position.z < -23.5f)
                {
                    if (transform.position.x < -3)
                    {
                        gm.lastBallFallPos = 0.25f;
                    }
                    else if (transform.position.x > 3)
                    {
                        gm.lastBallFallPos = 0.75f;
                    }
                    else
                    {
                        gm.lastBallFallPos = 0.5f;
                    }
                }
            }
        }
        

        if (gm && !gm.IsGameOver())
        {
            moveAtConstantSpeed();
        }
        else if(!rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
        }

        if (gm.IsWin())
        {
            rigidbody.velocity = Vector3.zero;
        }
        else if (gm.IsBallFired() && addTime)
        {
            endTime += Time.deltaTime;

            if (endTime > 0.1f && gm.IsGameEnd())
            {
                ChangeBall();
                endTime = 0f;
                addTime = false;
            }
        }

        // Pressing Q sends the ball almost along +x at the current speed.
        if (Input.GetKeyUp(KeyCode.Q))
        {
            rigidbody.velocity = new Vector3(1, 0, 0.1f) * ballSpeed;
            lastVelocity = rigidbody.velocity.normalized;
        }

        if (bombBall)
        {
            bombBall.transform.position = transform.position;
        }
        // Keeps the smash collider on the ball, facing the travel direction. asin(z) gives the
        // heading in degrees, mirrored when x < 0: (0, 0, 1) gives 90 and yaw 0, and (-1, 0, 0)
        // gives 180 and yaw -90.
        if (smashCollider)
        {
            smashCollider.transform.position = transform.position;
            Vector3 velocity = rigidbody.velocity.normalized;
            float angle = Mathf.Asin(velocity.z) * 180 / 3.1415926f;
            if (velocity.x < 0)
            {
                angle = 180 - angle;
            }
            smashCollider.transform.eulerAngles = new Vector3(90, 90-angle, 0);
        }

        // Spins the ball about the axis perpendicular to travel, 1000° per second per unit of each
        // direction component.
        transform.Rotate(rigidbody.velocity.normalized.z * Time.deltaTime * 1000, 0, rigidbody.velocity.normalized.x * Time.deltaTime * 1000, Space.World);
    }

    /// <summary>
    /// Shrinks each particle to 60% of its size captured in playEffect; the child particle order
    /// must match the capture order.
    /// </summary>
    public void SetBallSmall()
    {
        if (SysInfoManager.IsSysLevelHighOrMid)
        {
            ParticleSystem[] particleSystems = ballEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; ++i)
            {
                particleSystems[i].startSize = startSize[i] * 0.6f;
            }
        }
    }

    /// <summary>
    /// Restores the start sizes captured in playEffect.
    /// </summary>
    public void SetBallBig()
    {
        if (SysInfoManager.IsSysLevelHighOrMid)
        {
            ParticleSystem[] particleSystems = ballEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; ++i)
            {
                particleSystems[i].startSize = startSize[i];
            }
        }
    }

    /// <summary>
    /// BallLevel is 1-based, so level 1 uses effect slot 0. High and mid systems use the pooled
    /// particle prefab and record its sizes; other systems load a resource by level. The effect is
    /// parented to the ball so it follows it.
    /// </summary>
    void playEffect()
    {
        int index = BallLevel - 1;
        if (jalriNor.Unity.SysInfoManager.IsSysLevelHighOrMid)
        {
            ballEffect = Instantiate(EffectPool.GetInstance().BallEffects[index]) as GameObject;
            ParticleSystem[] particleSystems = ballEffect.GetComponentsInChildren<ParticleSystem>();
            startSize = new float[particleSystems.Length];
            for (int i = 0; i < particleSystems.Length; ++i)
            {
                startSize[i] = particleSystems[i].startSize;
            }
        }
        else
        {
            ballEffect = Instantiate(Resources.Load(BricksURL.GetBallURL(index))) as GameObject;
        }
        ballEffect.transform.parent = transform;
        ballEffect.transform.position = transform.position;
    }

    /// <summary>
    /// Creates the bomb visual once and hides the normal effect; Update keeps the bomb visual on
    /// the ball until the next brick hit detonates it.
    /// </summary>
    public void ShowBombBall()
    {
        if (!bombBall)
        {
            bombBall = Instantiate(EffectPool.GetInstance().bombBall, transform.position, Quaternion.identity) as GameObject;
        }
        if (ballEffect)
        {
            MeshRenderer meshRenderer = ballEffect.GetComponent<MeshRenderer>();
            if (meshRenderer)
            {
                meshRenderer.enabled = false;
            }
            TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
            if (trailRenderer)
            {
                trailRenderer.enabled = false;
            }
            for (int i = 0; i < ballEffect.transform.childCount; i++)
            {
                ballEffect.transform.GetChild(i).gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Instantiates a new smash collider and hands it DamagePerHit alone, without ExtraDamage or
    /// DamageRate, plus a back-reference to this ball.
    /// </summary>
    public void ShowSmashBall()
    {
        smashCollider = Instantiate(EffectPool.GetInstance().smashCollider, transform.position, Quaternion.identity) as GameObject;
        if (ballEffect)
        {
            MeshRenderer meshRenderer = ballEffect.GetComponent<MeshRenderer>();
            if (meshRenderer)
            {
                meshRenderer.enabled = false;
            }
            TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
            if (trailRenderer)
            {
                trailRenderer.enabled = false;
            }
            for (int i = 0; i < ballEffect.transform.childCount; i++)
            {
                ballEffect.transform.GetChild(i).gameObject.SetActiveRecursively(false);
            }
        }
        SmashBall smashBall = smashCollider.GetComponent<SmashBall>();
        if (smashBall)
        {
            smashBall.SetDamage(DamagePerHit);
            smashBall.SetBall(this);
        }
    }

    /// <summary>
    /// Clears the global smash flag, restores the normal visuals and destroys the collider, then
    /// plays the end camera tween.
    /// </summary>
    public void SmashBallEnd()
    {
        GameManager.GetInstance().IsSmashBall = false;

        if (ballEffect)
        {
            MeshRenderer meshRenderer = ballEffect.GetComponent<MeshRenderer>();
            if (meshRenderer)
            {
                meshRenderer.enabled = true;
            }
            TrailRenderer trailRenderer = ballEffect.GetComponent<TrailRenderer>();
            if (trailRenderer)
            {
                trailRenderer.enabled = true;
            }
            for (int i = 0; i < ballEffect.transform.childCount; i++)
            {
                ballEffect.transform.GetChild(i).gameObject.SetActiveRecursively(true);
            }
        }
        if (smashCollider)
        {
            Destroy(smashCollider);
        }

        PlaySmashCameraEndEffect();
    }

    /// <summary>
    /// Searches for a free spot in rows z = 3..9 and z = 2..-4, paired by i. For each row pair it
    /// tries x = 0 first, then ±1..±9. With i = 0 the order is (0,3), (0,2), (1,3), (-1,3), (1,2),
    /// (-1,2) and so on. If no spot is free, nothing happens.
    /// </summary>
    public void ShowFlashBall()
    {
        for (int i = 0; i < 7; i++)
        {
            int z = i + 3;
            int z2 = 2 - i;
            if (FlashToPosition(0, z) || FlashToPosition(0, z2))
            {
                return;
            }
            for (int j = 1; j <= 9; j++)
            {
                if (FlashToPosition(j, z) || FlashToPosition(-j, z) || FlashToPosition(j, z2) || FlashToPosition(-j, z2))
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Draws cells at random without replacement from 9 rows × 19 columns. Each index v maps to z =
    /// v/19 + 1 (1..9) and x = v%19 - 9 (-9..9); for example, v = 40 gives z = 3 and x = -7. If
    /// every cell is blocked, it falls back to (0, -11).
    /// </summary>
    public void ShowRandFlash()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < 9*19; i++)
        {
            list.Add(i);
        }
        int index = 0;
        while (list.Count > 0)
        {
            index = UnityEngine.Random.Range(0, list.Count);
            int v = list[index];
            int z = v / 19 + 1;
            int x = v % 19 - 9;
            if (FlashToPosition(x, z))
            {
                return;
            }
            list.RemoveAt(index);
        }
        if(!FlashToPosition(0, -11))
        {
            Debuger.Log("no position to flash to");
        }
    }

    /// <summary>
    /// A point is free when no Brick-layer collider lies within 0.8 of it at y 0. On success, it
    /// plays the start flash at the current position, stores the target and direction, calls
    /// StartFlash and deactivates the ball, which stays inactive until WakeUpFlashBall.
    /// </summary>
    bool FlashToPosition(float x, float z)
    {
        Vector3 pos = new Vector3(x, 0, z);
        Collider[] activeBricks = Physics.OverlapSphere(pos, 0.8f, (1 << LayerMask.NameToLayer("Brick")));
        if (activeBricks.Length > 0)
        {
            return false;
        }
        if (!flashStart)
        {
            flashStart = Instantiate(EffectPool.GetInstance().flashEffect) as GameObject;
        }
        flashStart.transform.position = transform.position;
        ParticleSystem particleSystem = flashStart.GetComponent<ParticleSystem>();
        if (particleSystem)
        {
            particleSystem.Play();
        }
        flashTargetPos = pos;
        flashVelocity = rigidbody.velocity.normalized;
        GameManager.GetInstance().StartFlash();
        gameObject.SetActiveRecursively(false);
        return true;
    }

    public void ShowFlashEffect()
    {
        if (!flashEnd)
        {
            flashEnd = Instantiate(EffectPool.GetInstance().flashEffect) as GameObject;
        }
        flashEnd.transform.position = flashTargetPos;
        ParticleSystem particleSystem = flashEnd.GetComponent<ParticleSystem>();
        if (particleSystem)
        {
            particleSystem.Play();
        }
    }

    /// <summary>
    /// Resumes the stored direction from the target point at the current ballSpeed, not the speed
    /// held when the flash began.
    /// </summary>
    public void WakeUpFlashBall()
    {
        gameObject.SetActiveRecursively(true);
        transform.position = flashTargetPos;
        rigidbody.velocity = flashVelocity * ballSpeed;
    }

    public void ShowSplitEffect()
    {
        if (!splitEffect)
        {
            splitEffect = Instantiate(EffectPool.GetInstance().splitEffect) as GameObject;
        }

        splitEffect.transform.position = transform.position;
        ParticleSystem particleSystem = splitEffect.GetComponent<ParticleSystem>();
        if (particleSystem)
        {
            particleSystem.Play();
        }
    }

    /// <summary>
    /// Group 0 tweens shake the camera 0.5 to the left; their endpoints are fixed from the camera
    /// position at the first bomb.
    /// </summary>
    void PlayBombCameraEffect()
    {
        for (int i = 0; i < tweenPositions.Length; i++)
        {
            TweenPosition tp = tweenPositions[i];
            if (tp.tweenGroup == 0)
            { 
                if(!bombCamera)
                {
                    bombCamera = true;
                    tp.from = mainCamera.transform.position;
                    tp.to = mainCamera.transform.position + new Vector3(-0.5f, 0, 0);
                }
                tp.enabled = true;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }

    /// <summary>
    /// Group 1 plays the start shake. On the first call, group 2's endpoints are also captured
    /// here, so PlaySmashCameraEndEffect plays from the same base position.
    /// </summary>
    public void PlaySmashCameraEffect()
    {
        for (int i = 0; i < tweenPositions.Length; i++)
        {
            TweenPosition tp = tweenPositions[i];
            if (tp.tweenGroup == 1)
            {
                if (!smashCamera)
                {
                    smashCamera = true;

                    for (int j = 0; j < tweenPositions.Length; j++)
                    {
                        if (tweenPositions[j].tweenGroup == 2)
                        {
                            tweenPositions[j].from = mainCamera.transform.position;
                            tweenPositions[j].to = mainCamera.transform.position + new Vector3(-0.3f, 0, 0);
                        }
                    }

                    tp.from = mainCamera.transform.position;
                    tp.to = mainCamera.transform.position + new Vector3(-0.3f, 0, 0);
                }
                tp.enabled = true;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }

    /// <summary>
    /// Stops the group 1 tweens at their start and plays group 2.
    /// </summary>
    private void PlaySmashCameraEndEffect()
    {
        for (int i = 0; i < tweenPositions.Length; i++)
        {
            TweenPosition tp = tweenPositions[i];
            if (tp.tweenGroup == 1)
            {
                tp.ResetToBeginning();
                tp.enabled = false;
            }
            if(tp.tweenGroup == 2)
            {
                tp.enabled = true;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }
}
