/// <summary>
/// Holds only one shared static index and has no behaviour.
/// </summary>
public class SceneChanger
{
    public static int index;
}
