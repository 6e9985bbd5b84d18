// Small replacement for the touch-control asset Control Freak 2: its input class, answered from
// the engine stand-in's Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }
    }
}
