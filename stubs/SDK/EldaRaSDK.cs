// Stand-in for the EldaRa payment SDK bridge: purchases answer unpaid (see TGameSDK.TestPaid).
public static class EldaRaSDK
{
	public static void buyEldaRaSDK(string order)
	{
		TGameSDK.Pay("EldaRaSDK", order);
	}
}
