// Stands in for the Play Games device clients (native and Android): they do the dummy client's work here.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Android
{
	public class AndroidClient
	{
	}
}

namespace GooglePlayGames.Native
{
	public class NativeClient : DummyClient
	{
		public NativeClient(PlayGamesClientConfiguration configuration, GooglePlayGames.Android.AndroidClient androidClient)
		{
		}
	}
}
