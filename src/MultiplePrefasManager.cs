/*
 * A MonoBehaviour with no fields or behavior beyond an empty constructor.
 */
using UnityEngine;

public class MultiplePrefasManager : MonoBehaviour 
{
    public MultiplePrefasManager()
    { }
}
