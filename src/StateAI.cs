/// <summary>
/// Holds the wait and prepare decisions for one Group_AI and links three state objects back to it.
/// init must run before getWaitState, isAllAsleep or isEnterPrepareState, because they read the
/// stored group. reset restores default states and ends all three state objects.
/// </summary>
public class StateAI
{
    public Group_AI grounpAI;

    public StateAI.WAIT_PREPARE_STATE waitPrepareState;

    public StateAI.WAIT_STATE waitState;

    public int waitStateCheckCount;

    public WaitingState waitStateAI = new WaitingState();

    public ReadyState prepareStateAI = new ReadyState();

    public AttackCondition attackStateAI = new AttackCondition();

    public StateAI()
    {
    }

    public void getPrepareState()
    {
        this.waitPrepareState = StateAI.WAIT_PREPARE_STATE.defense;
    }

    public void getWaitState()
    {
        // With neither path the group always sleeps. Otherwise even counter values give move and
        // odd ones give asleep, so the result alternates on each call.
        if (!this.grounpAI.isHaveAutoPath && !this.grounpAI.isHaveDefencePath)
        {
            this.waitState = StateAI.WAIT_STATE.asleep;
        }
        else if (this.waitStateCheckCount % 2 == 0)
        {
            this.waitState = StateAI.WAIT_STATE.move;
        }
        else
        {
            this.waitState = StateAI.WAIT_STATE.asleep;
        }
        // Wrapping 11 to 1 and then incrementing gives 2, so parity keeps alternating: 11 is
        // asleep and the next call, at 2, is move. The counter also advances when the group has no
        // path.
        if (this.waitStateCheckCount >= 11)
        {
            this.waitStateCheckCount = 1;
        }
        this.waitStateCheckCount++;
    }

    public void init(Group_AI grounpAI)
    {
        this.grounpAI = grounpAI;
        // Each state object gets a back-reference to this instance.
        this.waitStateAI.stateAI = this;
        this.prepareStateAI.stateAI = this;
        this.attackStateAI.stateAI = this;
    }

    public bool isAllAsleep()
    {
        return !this.grounpAI.isHaveAutoPath && !this.grounpAI.isHaveDefencePath;
    }

    public bool isEnterPrepareState()
    {
        return this.grounpAI.checkIsWarplaneGroup();
    }

    public void reset()
    {
        this.waitPrepareState = StateAI.WAIT_PREPARE_STATE.defense;
        this.waitState = StateAI.WAIT_STATE.move;
        this.waitStateAI.end();
        this.prepareStateAI.end();
        this.attackStateAI.end();
    }

    public enum WAIT_PREPARE_STATE
    {
        defense
    }

    public enum WAIT_STATE
    {
        move,
        asleep
    }
}
