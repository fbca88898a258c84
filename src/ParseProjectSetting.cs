using UnityEngine;

/// <summary>
/// Empty component with an explicit empty constructor.
/// </summary>
public class ParseProjectSetting : MonoBehaviour 
{
    public ParseProjectSetting()
    { }
}
