// Stand-in for three packages the scripts only name in `using` lines: Master Audio
// (DarkTonic.MasterAudio) and Unity's sample assets (CrossPlatformInput, Vehicles.Car). Each
// namespace holds one empty type so the `using` lines compile.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio { }
}

namespace UnitySampleAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager { }
}

namespace UnitySampleAssets.Vehicles.Car
{
	public class CarController { }
}
