// Stand-in for the ad network that pays gems for a watched ad: prints the ad and reports it watched.
public static class AdNetwork
{
	public static void ShowAd(System.Action watched)
	{
		System.Console.WriteLine("ad played");
		watched();
	}
}
