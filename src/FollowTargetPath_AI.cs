/*
 * Drives a group's core unit each frame, either closing on its shot aim or flying timed attack
 * runs. startToFollow turns off the group's other path components and picks a mode. Update then
 * calls prepareToMove to close in, or attackAndMove, which under STOP turns toward the aim for 2
 * to 3 seconds and under LINE moves in a straight line between two stored points. When a run ends,
 * updateAttackFlyAim picks a new end point around the aim and switches to LINE, so runs repeat
 * until endFollowing. During runs, shots go through checkFlyCanShot and getWarplaneShotAim.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class FollowTargetPath_AI : MonoBehaviour {

    [FormerlySerializedAs("grounpAI")]
    public Group_AI grounp_AI;
    [FormerlySerializedAs("isStartFollow")]
    public bool isStartToFollow;
    [FormerlySerializedAs("isStartFollow")]
    public bool isAttacking;
    public Vector3 targetPosition;
    public float speed;    
    [FormerlySerializedAs("startAttackTime")]
    public float startAttackingTime;
    [FormerlySerializedAs("attackFlyTime")]
    public float attackingFlyTime;
    [FormerlySerializedAs("startAttackPosition")]
    public Vector3 startToAttackPosition;
    [FormerlySerializedAs("endAttackPosition")]
    public Vector3 endToAttackPosition;
    public int randomIndex;
    public FollowTargetPath_AI.STRATEGY planeStragegy;
    public bool isAtStopStateShot;
    [FormerlySerializedAs("moveShotIndex")]
    public int moveAndShotIndex;
    [FormerlySerializedAs("moveShotStartTime")]
    public float moveAndShotStartTime;
    public bool isStartOutOfBounds;
    public bool isMoveOutOfBounds;

    /// <summary>
    /// Time of the last full shot check; checkFlyCanShot tests range and angle at most once every
    /// 0.2 seconds.
    /// </summary>
    private float checkShotTime;
    /// <summary>
    /// Returns true when the current run is over and a new one should be planned, and false while
    /// it continues.
    /// </summary>
    public bool attackAndMove()
    {
        if (planeStragegy == FollowTargetPath_AI.STRATEGY.LINE)
        {
            if (Time.time - this.startAttackingTime < this.attackingFlyTime)
            {
                // Linear interpolation by elapsed fraction. For example, start (0,0,0), end
                // (100,0,0), fly time 2 and 0.5 s elapsed give (25,0,0).
                Vector3 thisTimePosition = this.startToAttackPosition + (this.endToAttackPosition - this.startToAttackPosition) * (Time.time - this.startAttackingTime) / this.attackingFlyTime;
                // A run that began outside the reachable area keeps moving through unreachable
                // points until it first reaches a valid one, which clears the flag. Otherwise an
                // unreachable point ends the run and sets isMoveOutOfBounds, so the next run heads
                // opposite the leader's facing.
                if (SO_Scene.instance.checkThisPositioinCanReach(thisTimePosition) || this.isStartOutOfBounds)
                {
                    if (SO_Scene.instance.checkThisPositioinCanReach(thisTimePosition))
                        this.isStartOutOfBounds = false;
                    this.grounp_AI.coreAI.transform.position = thisTimePosition;
                    this.lookAtAim(this.endToAttackPosition);
					if (this.checkFlyCanShot()) {
						this.getWarplaneShotAim();
					}
                    return false;
                }
                else
                {
                    this.isMoveOutOfBounds = true;
                    return true;
                }
            }
            else
            {
                // Snapping to the end point means frame gaps never leave the unit short of it.
                this.grounp_AI.coreAI.transform.position = this.endToAttackPosition;
                return true;
            }
        }
        else if (planeStragegy == FollowTargetPath_AI.STRATEGY.STOP)
        {
            if (Time.time - this.startAttackingTime < this.attackingFlyTime)
            {
                // Uses the aim's x and z with the unit's own y, so the turn ignores any height
                // difference. A shot is tried only when lookAtAim returns true.
                Vector3 checkLookatAim = new Vector3(this.grounp_AI.coreAI.shotAimObj.transform.position.x, this.grounp_AI.coreAI.transform.position.y, this.grounp_AI.coreAI.shotAimObj.transform.position.z);

                if (this.lookAtAim(checkLookatAim))
                {
                    if (this.checkFlyCanShot())
                    {
                        this.getWarplaneShotAim();
                    }
                }
                return false;
            }
            return true;
            
        }
        else
        {
            return true;
        }        
    }

    /// <summary>
    /// Passes only when all of these hold: the 0.2 s throttle has elapsed, the shot interval has
    /// passed since shootTime, the aim lies in the forward half-plane (a non-negative dot product
    /// in x and z), and the aim is within attackDistance. Distance is compared squared, so with
    /// attackDistance 200 a distance of 150 passes because 22500 &lt;= 40000.
    /// </summary>
    private bool checkFlyCanShot()
    {
        if (this.grounp_AI.coreAI.shotAimObj != null && Time.time - this.checkShotTime > 0.2f)
        {
            checkShotTime = Time.time;
            if ((Time.time - this.grounp_AI.coreAI.shootTime) >= this.grounp_AI.coreAI.AIData.shotIntervalTime)
            {
                Vector2 thisForward = new Vector2(this.grounp_AI.coreAI.transform.forward.x, this.grounp_AI.coreAI.transform.forward.z);
                Vector2 aimToThis = new Vector2(this.grounp_AI.coreAI.shotAimObj.transform.position.x - this.grounp_AI.coreAI.transform.position.x, this.grounp_AI.coreAI.shotAimObj.transform.position.z - this.grounp_AI.coreAI.transform.position.z);
                if (Vector2.Dot(thisForward, aimToThis) < 0)
                {
                    return false;
                }
                if ((this.grounp_AI.coreAI.shotAimObj.transform.position - this.grounp_AI.coreAI.transform.position).sqrMagnitude <= this.grounp_AI.myGroupFight.attackDistance * this.grounp_AI.myGroupFight.attackDistance)
                {
                    return true;
                }
            }
        }
        return false;
    }

    

    public enum STRATEGY
    {
        LINE,
        STOP
    }

    

    public void endFollowing()
    {
        this.isStartToFollow = false;
    }

    /// <summary>
    /// When the probability roll passes and the aim has a Base_AI, the target becomes a random
    /// member of that aim's group (index 0 to count-1) before firing. shootTime is reset even when
    /// the roll fails, so a missed roll still waits a full interval.
    /// </summary>
    public void getWarplaneShotAim()
    {
        if (this.grounp_AI.coreAI.shotAimObj != null)
        {
            if (this.grounp_AI.coreAI.checkProbalityShot())
            {
                Base_AI baseAI = this.grounp_AI.coreAI.shotAimObj.GetComponent<Base_AI>();
                if (baseAI != null)
                {
                    int count = baseAI.grounp_AI.groupAIList.Count;
                    int shotIndex = Random.Range(0, count);
                    this.grounp_AI.coreAI.shotAimObj = baseAI.grounp_AI.groupAIList[shotIndex].gameObject;
                }
                this.grounp_AI.coreAI.shot();
            }
            this.grounp_AI.coreAI.shootTime = Time.time;
        }
    }

    /// <summary>
    /// On slow devices the group's speed field is multiplied by 0.7. Each unit then gets its own
    /// speed within 5 of it; for example, a group speed of 100 gives 95 to 105.
    /// </summary>
    public void init()
    {
        if (SO_MobileLayer.checkPlaneSlow())
            this.grounp_AI.myGroup.speed *= 0.7f;
        this.speed = this.grounp_AI.myGroup.speed + Random.Range(-5f, 5f);
    }

    /// <summary>
    /// A zero offset falls back to the identity rotation, because LookRotation needs a nonzero
    /// direction. The result is whatever rotate returns.
    /// </summary>
    public bool lookAtAim(Vector3 target)
    {
        Vector3 toLook = target - this.grounp_AI.coreAI.transform.position;
        if (toLook != Vector3.zero)
            return this.grounp_AI.coreAI.rotate(Quaternion.LookRotation(toLook));
        return this.grounp_AI.coreAI.rotate(Quaternion.Euler(Vector3.zero));
    }

    public void prepareToMove()
    {
        if (this.grounp_AI.coreAI.shotAimObj != null)
        {
            this.targetPosition = this.grounp_AI.coreAI.shotAimObj.transform.position;
            Vector3 move = this.targetPosition - this.grounp_AI.coreAI.transform.position;
            // Compares squared distance with the squared step to avoid a square root. Farther than
            // one step, the unit moves exactly one step; closer, it jumps onto the target so it
            // cannot overshoot. For example, speed 100 and deltaTime 0.02 give a step of 2, so a
            // 1.5 gap is closed in one move.
            if ((move.x * move.x + move.y * move.y + move.z * move.z) >= (this.speed * this.speed * Time.deltaTime * Time.deltaTime))
            {
                move = move.normalized;
                this.grounp_AI.coreAI.transform.position += move * this.speed * Time.deltaTime;
                this.grounp_AI.coreAI.move();
                this.lookAtAim(this.targetPosition);
            }
            else
            {
                move = this.targetPosition - this.grounp_AI.coreAI.transform.position;
                this.grounp_AI.coreAI.transform.position += move;
                this.grounp_AI.coreAI.move();
                this.lookAtAim(this.targetPosition);
            }
        }
    }

    /// <summary>
    /// Stops the group's auto and random path components, if present, so they do not move the unit
    /// while following.
    /// </summary>
    private void setGrounpPathAI()
    {
        AutoPath_AI autoPathAI = this.grounp_AI.GetComponent<AutoPath_AI>();
        if (autoPathAI != null)
            autoPathAI.isStartToMove = false;
        RandomPath_AI randomPathAI = this.grounp_AI.GetComponent<RandomPath_AI>();
        if (randomPathAI != null)
            randomPathAI.isStartRandom = false;
    }

    /// <summary>
    /// An attack starts in STOP with a random 2 to 3 second turn phase. Plain following is
    /// cancelled at once unless the group has an auto path, a defence path, or its core is
    /// dispatched. The starting out-of-bounds state decides whether the first LINE run may cross
    /// unreachable points.
    /// </summary>
    public void startToFollow(bool isAttack)
    {
        this.setGrounpPathAI();
		this.isAttacking = isAttack;
        this.isStartToFollow = true;

		if (isAttack)
        {
            planeStragegy = FollowTargetPath_AI.STRATEGY.STOP;
            startAttackingTime = Time.time;
            attackingFlyTime = Random.Range(2f, 3f);
        }
        else
        {
            if (!this.grounp_AI.myGroupFight.stateAI.grounpAI.isHaveAutoPath && !this.grounp_AI.myGroupFight.stateAI.grounpAI.isHaveDefencePath && !this.grounp_AI.coreAI.isDispath)
            {
                isStartToFollow = false;
            }
        }

        this.isStartOutOfBounds = !SO_Scene.instance.checkThisPositioinCanReach(grounp_AI.coreAI.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isStartToFollow)
        {
            if (this.isAttacking)
            {
                // A new run is planned only after the current one reports it is finished.
                if (this.attackAndMove())
                {
                    this.updateAttackFlyAim();
                }
            }
            else
                this.prepareToMove();
        }
    }

    /// <summary>
    /// Plans the next LINE run toward a point placed around the aim, with distance and direction
    /// measured from the group's first member. Even randomIndex values use 0.8 to 1.2 times the
    /// distance and weight the aim direction 1 to 3 times against the member's facing. Odd values
    /// use 1.6 to 2.0 times and 5 to 10 times. The length is clamped to 300 to 1000; for example,
    /// 600 x 1.8 = 1080 becomes 1000, and 200 x 1.0 becomes 300.
    /// </summary>
    public void updateAttackFlyAim()
    {
        this.planeStragegy = STRATEGY.LINE;

        float length = 0;

        Vector2 vector = Vector2.zero;
        if (randomIndex % 2 == 0)
        {            
            length = Vector3.Distance(this.grounp_AI.groupAIList[0].transform.position, this.grounp_AI.coreAI.shotAimObj.transform.position) * Random.Range(0.8f, 1.2f);
            if (length <= 300)
                length = 300;
            if (length >= 1000)
                length = 1000;
            
            Vector2 t1 = new Vector2(this.grounp_AI.groupAIList[0].transform.forward.x, this.grounp_AI.groupAIList[0].transform.forward.z);
            Vector2 t2 = new Vector2(this.grounp_AI.coreAI.shotAimObj.transform.position.x - this.grounp_AI.groupAIList[0].transform.position.x, this.grounp_AI.coreAI.shotAimObj.transform.position.z - this.grounp_AI.groupAIList[0].transform.position.z);


            Vector2 t3 = (t1.normalized + t2.normalized * Random.Range(1f, 3f)) / 2;
            if (isMoveOutOfBounds)
            {
                // After an out-of-bounds stop, the run heads straight back opposite the member's
                // facing, and the flag is consumed.
                t3 = (-t1.normalized);
                isMoveOutOfBounds = false;
            }
            // Normalizing after the averaging makes the length clamp set the true offset distance.
            t3.Normalize();
            vector = t3 * length;

        }
        else
        {
            length = Vector3.Distance(this.grounp_AI.groupAIList[0].transform.position, this.grounp_AI.coreAI.shotAimObj.transform.position) * Random.Range(1.6f, 2.0f);

            if (length <= 300)
                length = 300;
            if (length >= 1000)
                length = 1000;
            
            Vector2 t1 = new Vector2(this.grounp_AI.groupAIList[0].transform.forward.x, this.grounp_AI.groupAIList[0].transform.forward.z);
            Vector2 t2 = new Vector2(this.grounp_AI.coreAI.shotAimObj.transform.position.x - this.grounp_AI.groupAIList[0].transform.position.x, this.grounp_AI.coreAI.shotAimObj.transform.position.z - this.grounp_AI.groupAIList[0].transform.position.z);
            Vector2 t3 = (t1.normalized + t2.normalized * Random.Range(5f, 10f)) / 2;
            if (isMoveOutOfBounds)
            {
                t3 = (-t1.normalized);
                isMoveOutOfBounds = false;
            }
            t3.Normalize();
            vector = t3 * length;
        }

        // Height stays at the first member's y, except when randomIndex is 0, which is the first
        // run and every 100th. Then it is the aim's y plus 0 to 40 if the aim's name contains
        // "plane", and plus 90 to 150 otherwise.
        float height = this.grounp_AI.groupAIList[0].transform.position.y;
        if (randomIndex == 0)
        {
            if (this.grounp_AI.coreAI.shotAimObj.name.Contains("plane"))
            {
                height = this.grounp_AI.coreAI.shotAimObj.transform.position.y + Random.Range(0f, 40f);
            }
            else
                height = this.grounp_AI.coreAI.shotAimObj.transform.position.y + Random.Range(90f, 150f);
        }
        this.targetPosition = new Vector3((vector.x + this.grounp_AI.coreAI.shotAimObj.transform.position.x), height, (vector.y + this.grounp_AI.coreAI.shotAimObj.transform.position.z));

        float length1 = Vector3.Distance(grounp_AI.coreAI.transform.position, targetPosition);
        this.startAttackingTime = Time.time;
        // Fly time is distance over speed, measured from the core unit's current position; for
        // example, 500 / 100 gives 5 seconds.
        this.attackingFlyTime = length1 / this.speed;
        this.startToAttackPosition = this.grounp_AI.coreAI.transform.position;
        this.endToAttackPosition = this.targetPosition;
        this.moveAndShotIndex = 1;
        randomIndex++;
        // Wrapping at 100 keeps the counter bounded. Both 99 to 100 and 100 to 0 keep the even and
        // odd alternation.
        if (randomIndex >= 100)
            randomIndex = 0;
    }
}
