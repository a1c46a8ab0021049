// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): ready once initialized; showing an ad
// shows nothing, but pauses and resumes the game as a full-screen ad does on a phone.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;
		public static void Initialize(string gameId) { ready = true; }
		public static bool IsReady() => ready;
		public static void Show()
		{
			System.Console.WriteLine("Ad shown");
			Engine.Pause(true);
			Engine.Later(() => Engine.Pause(false));
		}
	}
}
