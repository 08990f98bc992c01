/// <summary>
/// Plain class with no members, so an instance carries no state.
/// </summary>
public class AchievementManager
{

}
