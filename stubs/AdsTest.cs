// Stand-in for the AdMob interstitial wrapper (an ad service, not rebuilt): shows no ad, counts the requests.
public class AdsTest
{
    public static int Requests;

    public static void _ShowAdmobIntertitial()
    {
        Requests++;
    }
}
