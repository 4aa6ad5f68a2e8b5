// Stand-in for the touch-input plug-in (namespace ControlFreak2): keys come from the engine
// stand-in, where the host presses them.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.IsKeyDown(key);
    }
}
