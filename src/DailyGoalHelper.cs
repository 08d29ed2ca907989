/// <summary>
/// Base class for the game-specific hooks that DailyGoalsManager calls. They decide goal
/// eligibility, parameter values, whether the feature is on, goal text, action dispatch, per-read
/// goal updates, parameter matching, the window and payout. By default every goal is allowed,
/// parameters stay null, the feature is off, values are compared as strings, and the reward is
/// added as credits.
/// </summary>
public abstract class DailyGoalHelper {

    public virtual bool availableConditions (string goalId, string[] conditions)
    {
        return true;
    }

    public virtual object getParameter (string parameter)
    {
        return null;
    }

    public virtual bool isDailyGoalsAvailable ()
    {
        return false;
    }

    public virtual string getTaskLocalization (ref GoalInfo goal)
    {
        return Localization.Localize (goal.identifier, goal.defaultDescription);
    }

    public virtual void dispatchAction (string goalId)
    {
    }

    public virtual void UpdateGoal (ref GoalInfo goal)
    {
        return;
    }

    public virtual bool compareParameter (string parameterName, ref object goalValue, object eventValue)
    {
        return (string)goalValue == (string)eventValue;
    }

    public virtual void showDailyGoalWindow ()
    {
        return;
    }

    public virtual void collectReward (decimal reward)
    {
        App.Player.AddCredits (reward);
    }



}
