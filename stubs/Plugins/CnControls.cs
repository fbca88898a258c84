// Stand-in for the CnControls plugin (virtual joystick), a small replacement: axes come from the engine's Input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis (string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
