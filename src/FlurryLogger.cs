/// <summary>
/// Analytics events of the game; each call is sent and forgotten.
/// </summary>
public class FlurryLogger : jalriNor.Cs.Singleton<FlurryLogger>
{
    /// <summary>
    /// Each method sends one event named as itself, passing Analytics.Log the event name and then
    /// parameter name and value pairs; nothing is returned.
    /// </summary>
    public void Gem_Out(string source) { Analytics.Log("Gem_Out", "source", source); }
    /// <summary>
    /// amount goes as text, so callers format it; UnlockButton passes a price of 50 as "50".
    /// </summary>
    public void Gem_Spent(string reason, string amount) { Analytics.Log("Gem_Spent", "reason", reason, "amount", amount); }
    public void btn_Ball(string ball) { Analytics.Log("btn_Ball", "ball", ball); }
    public void btn_Play(string button) { Analytics.Log("btn_Play", "button", button); }
    public void Time_Reward(string count) { Analytics.Log("Time_Reward", "count", count); }
    public void Daily_Reward(string day) { Analytics.Log("Daily_Reward", "day", day); }
    public void Tutorial_Complete(string step) { Analytics.Log("Tutorial_Complete", "step", step); }
    /// <summary>
    /// First and Retry starts and completions are separate events; which one applies is left to the
    /// caller.
    /// </summary>
    public void Mission_First_Start(string level) { Analytics.Log("Mission_First_Start", "level", level); }
    public void Mission_Retry_Start(string level) { Analytics.Log("Mission_Retry_Start", "level", level); }
    public void Mission_First_Complete(string level) { Analytics.Log("Mission_First_Complete", "level", level); }
    public void Mission_Retry_Complete(string level) { Analytics.Log("Mission_Retry_Complete", "level", level); }
}
