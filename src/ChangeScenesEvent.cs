/// <summary>
/// What the main menu does when it next fades in: open the shop (Update) or move the map's
/// character (NextMap, MoveToMap).
/// </summary>
public enum EventChange
{
    None,
    Update,
    NextMap,
    MoveToMap
}

public class ChangeScenesEvent
{
    public static EventChange eventchange = EventChange.None;
}
