// Stand-in for the AdMob ad service: records and prints each full-screen ad shown.
public static class AdMob {
	public static int shown;
	public static void ShowInterstitial () => System.Console.WriteLine("anuncio a pantalla completa " + ++shown);
}
