/*
 * Moves an enemy entity along a polyline of path nodes by distance travelled, or, in the
 * subclasses, steers it by setting the entity's velocity instead. The base class gets its
 * components in Awake and switches entity velocity off. Start stores the spawn point relative to
 * the enemy manager and builds cumulative segment lengths. Each Update then advances curLength,
 * places x and y through GetPathPos, and once the end is passed reports the escape and kills the
 * enemy. SetNextPath waits until CheckFinish is true, adds the named path component, shifts z and
 * destroys this component. The subclasses drive velocity from Start and Update and pause by
 * toggling velocityOff.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CustomPath : MonoBehaviour
{
    /// <summary>
    /// Cruising x speed of the fleet paths, and the end value of FleetPath's speed-up lerp.
    /// </summary>
    protected float FLEET_SPEED = 18f;
    /// <summary>
    /// Passed to EnemyManager.CheckDistance; once that returns false, the fleet paths stop and
    /// begin their assault.
    /// </summary>
    protected float ASSAULT_DISTANCE = 400f;
    /// <summary>
    /// Seconds the fleet paths wait, stopped, before tweening toward the player.
    /// </summary>
    protected float WAITING_TIME = 1f;


    public CollisionLine path;

    protected Entity ent;
    protected Enemy enemy;
    protected BoxCollider col;

    protected Transform myTransform;

    /// <summary>
    /// Spawn position relative to the EnemyManager's transform, added to every path point in
    /// Update.
    /// </summary>
    protected Vector3 startPos;
    private Vector3 offset;

    public bool loop;
    public int loopFrom;
    public int loopTo;

    /// <summary>
    /// Cumulative XY length up to each node: nodes (0,0), (3,4), (3,10) give 0, 5, 11, and
    /// totalLength 11.
    /// </summary>
    protected List<double> pathDist;
    public float curLength;
    protected float totalLength;


    /// <summary>
    /// Indices of the segment found by the last GetPathPos call; endPoint is always startPoint + 1.
    /// </summary>
    protected int startPoint;
    protected int endPoint;

    protected bool stopMove;
    /// <summary>
    /// Set once curLength reaches totalLength; CheckFinish reports it and the next Update ends the
    /// run.
    /// </summary>
    protected bool endMove;

    public virtual void Awake()
    {
        ent = GetComponent(typeof(Entity)) as Entity;
        enemy = GetComponent(typeof(Enemy)) as Enemy;
        myTransform = ent.transform;
        col = GetComponent<BoxCollider>();

        // The base class writes the position directly each frame, so entity velocity is off;
        // velocity-driven subclasses turn it back on in Start.
        ent.velocityOff = true;
    }

    public virtual void Start()
    {
        this.offset = -path.offset;
        Debug.Log(this.offset);

        // Update adds this to each path point, so the path is followed from wherever the enemy was
        // placed.
        startPos = myTransform.position - EnemyManager.Instance().transform.position;
        Debug.Log(startPos);


        InitPath();
    }
    public virtual void Update()
    {
        // With no nodes there is nothing to follow; this also covers an empty node list left by
        // InitPath.
        if (pathDist.Count == 0)
            return;

        if (!stopMove)
        {
            if (!endMove)
            {
                // While CheckCenterDistance passes, progress is ten times faster: speed 2 at
                // deltaTime 0.02 adds 0.4 instead of 0.04.
                if (EnemyManager.Instance().CheckCenterDistance(myTransform, col.size.x / 2))
                    curLength += enemy.GetSpeed() * TimerController.deltaTime * 10;
                else
                    curLength += enemy.GetSpeed() * TimerController.deltaTime;

                if (curLength < totalLength)
                {
                    var frompos = GetPathPos(curLength, totalLength);
                    var topos = frompos + offset + startPos;
                    // X and y are written in two steps so the current local z is kept.
                    ent.myTransform.localPosition = new Vector3(topos.x, ent.myTransform
                        .localPosition.y, ent.myTransform.localPosition.z);
                    ent.myTransform.localPosition = new Vector3(ent.myTransform
                        .localPosition.x, topos.y, ent.myTransform.localPosition.z);

                    // Direction to a point one unscaled step ahead. It is not applied as motion
                    // while velocityOff is set, but UpdateRotation reads it. Near the end both
                    // points clamp to the last node, so it shrinks to zero.
                    ent.velocity = GetPathPos(curLength + enemy.GetSpeed() * TimerController.deltaTime, totalLength) - frompos;
                }
                else
                {
                    // The escape is handled on the next frame, after CheckFinish has had a chance
                    // to report true.
                    endMove = true;
                }
            }
            else
            {
                Debug.Log("finish path");
                // Reaching the end counts as the enemy getting away: the run is reported, the
                // score chain is reset and the enemy dies.
                MissionManager.Instance().ReportEnemyRun();
                ScoreManager.Instance().ResetChain();
                enemy.Die();
            }
        }
    }
    /// <summary>
    /// Z is zeroed so the lengths are measured in the XY plane only; GetPathPos still lerps the raw
    /// nodes, but Update uses only x and y.
    /// </summary>
    public virtual void InitPath()
    {
        pathDist = new List<double>();
        for (int i = 0; i < path.nodes.Count; i++)
        {
            Vector3 curPos = path.nodes[i];
            curPos.z = 0;
            if (i == 0)
            {
                pathDist.Add(0);
            }
            else
            {
                Vector3 lastPos = path.nodes[i - 1];
                lastPos.z = 0;
                Vector3 dis = curPos - lastPos;

                pathDist.Add(pathDist[i - 1] + dis.magnitude);
            }
            // With a single node totalLength is 0; with no nodes it is left unchanged and pathDist
            // stays empty.
            if (i == path.nodes.Count - 1)
            {
                totalLength = (float)pathDist[i];
            }
        }
        // Restarts progress from the first node whenever the path is rebuilt.
        this.curLength = 0;
    }

    public virtual void SetNextPath(string _path)
    {
        StartCoroutine(DoSetNextPath(_path));
    }
    public virtual IEnumerator DoSetNextPath(string _path)
    {
        // Polls once per frame until the current path reports its end.
        while (!CheckFinish())
        {
            Debug.Log("CheckFinish");
            yield return null;
        }
        // An unrecognised name falls to default, which adds nothing, yet this component is still
        // destroyed below.
        switch (_path)
        {
            case "BombPath":
                {
                    gameObject.AddComponent<BombPath>();
                    break;
                }
            case "FleetPath":
                {
                    gameObject.AddComponent<FleetPath>();
                    break;
                }
            case "FleetPath2":
                {
                    gameObject.AddComponent<FleetPath2>();
                    break;
                }
            case "SinPath":
                {
                    gameObject.AddComponent<SinPath>();
                    break;
                }
            case "StraightPath":
                {
                    gameObject.AddComponent<StraightPath>();
                    break;
                }
            case "UpDownPath":
                {
                    gameObject.AddComponent<UpDownPath>();
                    break;
                }
            default:
                {
                    break;
                }
        }
        // Random.Range(0f, -1f) gives a value between -1 and 0, so the new z lies between z - 1
        // and z; for z = 5 and -0.3 it is 4.3.
        var newZ = enemy.transform.position.z - 1 - UnityEngine.Random.Range(0f, -1f);
        var pos = transform.position;
        pos.z = newZ;
        transform.position = pos;
        // Destroys only this path component; the GameObject goes on with the one just added.
        Destroy(this);
    }
    public virtual void StopMove()
    {
        stopMove = true;
    }
    public virtual void ResumeMove()
    {
        stopMove = false;
    }
    public virtual bool CheckFinish()
    {
        return endMove;
    }

    /// <summary>
    /// Finds the segment containing _curLength and interpolates between its nodes. Past the last
    /// node the last segment is used, which gives the last node.
    /// </summary>
    public virtual Vector3 GetPathPos(float _curLength, float _totalLength)
    {
        // The defaults pick the last segment and need at least two entries in pathDist.
        endPoint = pathDist.Count - 1;
        startPoint = endPoint - 1;
        for (int i = 1; i < pathDist.Count; i++)
        {
            // A strict comparison: with pathDist 0, 5, 11 and length 7, i = 2 is the first bound
            // above 7, so the segment is nodes 1 to 2. A length exactly at a node starts the next
            // segment.
            if (_curLength < pathDist[i])
            {
                endPoint = i;
                startPoint = endPoint - 1;
                break;
            }
        }

        // InverseLerp clamps to 0..1 and returns 0 for a zero-length segment. For length 7 it
        // gives (7 - 5) / 6 ≈ 0.33.
        float t = Mathf.InverseLerp((float)pathDist[startPoint],
            (float)pathDist[endPoint], _curLength);


        return Vector3.Lerp(path.nodes[startPoint], path.nodes[endPoint], t);
    }

    /// <summary>
    /// Angle.Angle returns 0 to 180 degrees from the left direction and is negated when moving
    /// right. Velocity (-1, 1) gives z = 45, and (1, 1) gives 135 negated, -135.
    /// </summary>
    public virtual void UpdateRotation()
    {
        if (ent.velocity.x > 0)
        {
            var dir = -Vector3.Angle(ent.velocity, Vector3.left);

            Vector3 angle = myTransform.eulerAngles;
            angle.z = dir;
            myTransform.eulerAngles = angle;
        }
        else
        {
            var dir = Vector3.Angle(ent.velocity, Vector3.left);
            Vector3 angle = myTransform.eulerAngles;
            angle.z =dir;
            myTransform.eulerAngles = angle;
        }
    }
}

[Serializable]
public class FleetPath : CustomPath
{
    /// <summary>
    /// Seconds over which the x speed eases from X_STARTSPEED down to FLEET_SPEED.
    /// </summary>
    private float SPEEDUP_TIME = 5f;

    private float X_STARTSPEED = 162f;


    /// <summary>
    /// Moves from Approaching to Assaulting, and to MovingOn once the assault tween completes.
    /// </summary>
    private string stage = "Approaching";

    private float timeToggle;

    /// <summary>
    /// Base Start is not called, so no path lengths are built; the entity is driven by velocity
    /// alone, starting fast to the left.
    /// </summary>
    public override void Start()
    {
        this.ent.velocity.z = 0;
        this.ent.velocityOff = false;
        this.ent.velocity.x = -this.X_STARTSPEED;
        this.stage = "Approaching";
    }
    public override void Update()
    {
        float speed;
        if (!this.stopMove)
        {
            if (this.stage == "Approaching")
            {
                // Approaching goes on while CheckDistance passes; on the first frame it fails, the
                // fleet halts and the assault begins.
                if (EnemyManager.Instance().CheckDistance(this.myTransform, this.ASSAULT_DISTANCE))
                {
                    // Vertical bob of 0.2 × sin(time) × enemy speed.
                    this.ent.velocity.y = 0.2f * Mathf.Sin(Time.time) * this.enemy.GetSpeed();
                    if (this.timeToggle <= this.SPEEDUP_TIME)
                    {
                        this.timeToggle += TimerController.deltaTime;
                        // Halfway through, timeToggle 2.5 of 5 gives 162 + (18 - 162) × 0.5 = 90.
                        speed = Mathf.Lerp(this.X_STARTSPEED, this.FLEET_SPEED,
                            this.timeToggle / this.SPEEDUP_TIME);
                    }
                    else
                    {
                        speed = this.FLEET_SPEED;
                    }
                    if (this.enemy.GetIsFreezing())
                    {
                        // Freezing keeps 40% of the speed: 90 becomes -36.
                        this.ent.velocity.x = -speed * 0.4f;
                    }
                    else
                    {
                        this.ent.velocity.x = -speed;
                    }
                }
                else
                {
                    this.ent.velocity.y = 0;
                    this.ent.velocity.x = 0;
                    // Changing the stage first means the coroutine is started only once.
                    this.stage = "Assaulting";
                    StartCoroutine(this.StartAssault());
                }
            }
            else
            {
                // Velocity stays zero here while iTween moves the object.
                if (this.stage == "Assaulting")
                {
                }
                else
                {
                    if (this.stage == "MovingOn")
                    {
                        speed = this.FLEET_SPEED;
                        this.ent.velocity.y = 0.2f * Mathf.Sin(Time.time) * this.enemy.GetSpeed();
                        if (this.enemy.GetIsFreezing())
                        {
                            this.ent.velocity.x = -speed * 0.4f;
                        }
                        else
                        {
                            this.ent.velocity.x = -speed;
                        }
                    }
                }
            }
        }
        else
        {
            // Pausing zeroes velocity; the next unpaused Update recomputes it from the stage.
            this.ent.velocity.y = 0;
            this.ent.velocity.x = 0;
        }
    }
    private void Move()
    {
    }

    /// <summary>
    /// After WAITING_TIME, the ship eases in cubically toward the player ship's world position at
    /// that moment over 2 seconds. iTween calls AfterAssault by name on this object when the tween
    /// completes. If the player is dead, the ship moves on straight away.
    /// </summary>
    private IEnumerator StartAssault()
    {
        yield return new WaitForSeconds(this.WAITING_TIME);
        Ship playerShip = PlayerController.Instance().ship;
        if (PlayerController.Instance().ent.alive == true)
            iTween.MoveTo(gameObject, iTween.Hash(
                           "easetype",iTween.EaseType.easeInCubic,
				        "position",playerShip.transform.position,
				        "islocal",false,
				        "time",2f,
				        "oncomplete","AfterAssault",
				        "oncompletetarget",gameObject
			));
        else
            this.AfterAssault();
    }
    private void AfterAssault()
    {
        this.stage = "MovingOn";
    }
}

[Serializable]
public class FleetPath2 : CustomPath
{
    private string stage = "Approaching";

    private float timeToogle;

    /// <summary>
    /// Like FleetPath but without the speed-up: it starts and stays at FLEET_SPEED and uses the
    /// same three stages.
    /// </summary>
    public override void Start()
    {
        this.ent.velocity.z = 0;
        this.ent.velocityOff = false;
        this.ent.velocity.x = -this.FLEET_SPEED;
    }
    public override void Update()
    {
        float speed;
        if (!this.stopMove)
        {
            if (this.stage == "Approaching")
            {
                // Same switch as FleetPath: approach while CheckDistance passes, otherwise halt
                // and start the assault once.
                if (EnemyManager.Instance().CheckDistance(this.myTransform, this.ASSAULT_DISTANCE))
                {
                    this.ent.velocity.y = 0.2f * Mathf.Sin(Time.time) * this.enemy.GetSpeed();
                    speed = this.FLEET_SPEED;

                    if (this.enemy.GetIsFreezing())
                    {
                        this.ent.velocity.x = -speed * 0.4f;
                    }
                    else
                    {
                        this.ent.velocity.x = -speed;
                    }
                }
                else
                {
                    this.ent.velocity.y = 0;
                    this.ent.velocity.x = 0;
                    this.stage = "Assaulting";
                    StartCoroutine(this.StartAssault());
                }
            }
            else
            {
                if (this.stage == "Assaulting")
                {

                }
                else
                {
                    if (this.stage == "MovingOn")
                    {
                        this.ent.velocity.y = 0.2f * Mathf.Sin(Time.time) * this.enemy.GetSpeed();
                        speed = this.FLEET_SPEED;
                        if (this.enemy.GetIsFreezing())
                        {
                            this.ent.velocity.x = -speed * 0.4f;
                        }
                        else
                        {
                            this.ent.velocity.x = -speed;
                        }
                    }
                }
            }
        }
        else
        {
            this.ent.velocity.y = 0;
            this.ent.velocity.x = 0;
        }
    }
    /// <summary>
    /// Same assault as FleetPath: wait, tween 2 seconds to the player, then MovingOn, or MovingOn
    /// at once if the player is dead.
    /// </summary>
    private IEnumerator StartAssault()
    {
        yield return new WaitForSeconds(this.WAITING_TIME);
        Ship playerShip = PlayerController.Instance().ship;
        if (PlayerController.Instance().ent.alive == true)
            iTween.MoveTo(gameObject, iTween.Hash(
                                "easetype",iTween.EaseType.easeInCubic,
				                "position",playerShip.transform.position,
				                "islocal",false,
				                "time",2f,
				                "oncomplete","AfterAssault",
				                "oncompletetarget",gameObject
			));
        else
            this.AfterAssault();
    }
    private void AfterAssault()
    {
        this.stage = "MovingOn";
    }
}

[Serializable]
public class SinPath : CustomPath
{
    public float randomOffset;
    /// <summary>
    /// Replaces the base Awake, so velocityOff is not set here and myTransform is this object's own
    /// transform.
    /// </summary>
    public override void Awake()
    {
        this.myTransform = transform;
        this.ent = GetComponent(typeof(Entity)) as Entity;
        this.enemy = GetComponent(typeof(Enemy)) as Enemy;
        this.col = GetComponent<BoxCollider>();
    }
    public override void Start()
    {
        this.ent.velocity.x = 0;
        this.ent.velocity.z = 0;
        this.ent.velocityOff = false;
        this.ent.velocity.x = -this.enemy.GetSpeed();

        // Random phase between 0 and π so spawned enemies do not bob in step.
        this.randomOffset = UnityEngine.Random.value * Mathf.PI;
    }
    public override void Update()
    {
        // The same tenfold x speed-up as the base path while CheckCenterDistance passes; the
        // vertical bob is 0.5 × sin × speed.
        if (EnemyManager.Instance().CheckCenterDistance(this.myTransform, this.col.size.x / 2))
        {
            this.ent.velocity.y = 0.5f * Mathf.Sin(this.randomOffset + Time.time) * this.enemy.GetSpeed();
            this.ent.velocity.x = -this.enemy.GetSpeed() * 10;
        }
        else
        {
            this.ent.velocity.y = 0.5f * Mathf.Sin(this.randomOffset + Time.time) * this.enemy.GetSpeed();
            this.ent.velocity.x = -this.enemy.GetSpeed();
        }
    }
    /// <summary>
    /// Pausing switches entity velocity off instead of setting stopMove, which this Update does not
    /// read.
    /// </summary>
    public override void StopMove()
    {
        this.ent.velocityOff = true;
    }
    public override void ResumeMove()
    {
        this.ent.velocityOff = false;
    }
}
[Serializable]
public class StraightPath : CustomPath
{
    /// <summary>
    /// Replaces the base Awake in the same way as SinPath.
    /// </summary>
    public override void Awake()
    {
        this.myTransform = transform;
        this.ent = GetComponent(typeof(Entity)) as Entity;
        this.enemy = GetComponent(typeof(Enemy)) as Enemy;
        this.col = GetComponent<BoxCollider>();
    }
    public override void Start()
    {
        this.ent.velocity.y = 0;
        this.ent.velocity.z = 0;
        this.ent.velocityOff = false;
        this.ent.velocity.x = -this.enemy.GetSpeed();
    }
    public override void Update()
    {
        if (!this.stopMove)
        {
            // Constant leftward speed, ten times faster while CheckCenterDistance passes.
            if (EnemyManager.Instance().CheckCenterDistance(this.myTransform, this.col.size.x / 2))
            {
                this.ent.velocity.x = -this.enemy.GetSpeed() * 10;
            }
            else
            {
                this.ent.velocity.x = -this.enemy.GetSpeed();
            }
        }
    }
    /// <summary>
    /// Pauses by switching entity velocity off; stopMove is not changed here.
    /// </summary>
    public override void StopMove()
    {
        this.ent.velocityOff = true;
    }
    public override void ResumeMove()
    {
        this.ent.velocityOff = false;
    }
}

[Serializable]
public class UpDownPath : CustomPath
{
    public float randomOffset;

    /// <summary>
    /// No BoxCollider is fetched, since this path never reads col.
    /// </summary>
    public override void Awake()
    {
        this.myTransform = transform;
        this.ent = GetComponent(typeof(Entity)) as Entity;
        this.enemy = GetComponent(typeof(Enemy)) as Enemy;
    }
    /// <summary>
    /// X velocity is zeroed, so the enemy only bobs vertically in place.
    /// </summary>
    public override void Start()
    {
        this.ent.velocity.x = 0;
        this.ent.velocity.z = 0;
        this.ent.velocityOff = false;

        this.randomOffset = UnityEngine.Random.value * Mathf.PI;
    }
    public override void Update()
    {
        // Vertical bob of 0.2 × sin(phase + time) × enemy speed; it keeps running while paused,
        // but velocityOff stops it from taking effect.
        this.ent.velocity.y = 0.2f * Mathf.Sin(this.randomOffset + Time.time) * this.enemy.GetSpeed();
    }
    public override void StopMove()
    {
        this.ent.velocityOff = true;
    }
    public override void ResumeMove()
    {
        this.ent.velocityOff = false;
    }
}
