// Stand-in for CN Controls (not its code): the axes at which the host's on-screen joystick holds them.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float value;
            return Axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }
}
