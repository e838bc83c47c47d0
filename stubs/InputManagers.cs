// Stand-in for the on-screen joystick and buttons (CnControls.CnInputManager and Unity's
// standard-asset CrossPlatformInputManager), a device: both read UnityEngine.Input.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
        public static bool GetButtonDown(string name) => UnityEngine.Input.GetButtonDown(name);
    }
}
