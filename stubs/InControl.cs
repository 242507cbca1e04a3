// Stand-in for the InControl input library: the active device, which is the touch device until
// another is made active, and its Action4 control, which the host holds or releases.
namespace InControl
{
	public class InputControl
	{
		public bool IsPressed;

		public static implicit operator bool (InputControl control) { return control.IsPressed; }
	}

	public class InputDevice
	{
		public static readonly InputDevice Null = new InputDevice ();
		public readonly InputControl Action4 = new InputControl ();
	}

	public static class InputManager
	{
		static InputDevice active;

		public static InputDevice ActiveDevice { get { return active ?? TouchManager.Device; } set { active = value; } }
	}

	public static class TouchManager
	{
		public static readonly InputDevice Device = new InputDevice ();
		public static bool ControlsEnabled = true;
	}
}
