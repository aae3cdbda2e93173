/*
 * A Movement whose start and end call the group AI's attack start and end hooks; it reports
 * finished whenever it is not started.
 */
using UnityEngine;

public class AttackMovement : Movement
{
    public AttackMovement()
    { }

    public override bool checkIsEnd()
    {
        if (isStart)
            return false;
        else
        {
            return true;
        }
    }

    public override void endMovement()
    {
        isStart = false;
        myState.stateAI.grounpAI.groupEndAttack();
    }

    public override void startMovement()
    {
        isStart = true;
        myState.stateAI.grounpAI.groupStartAttack();
    }
}
