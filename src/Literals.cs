internal static class Literals
{
	public const string CMC_SERVICENAME = "PridelioTelepracticeService";
	public const string CMC_SERVICEPROCESSNAME = "PridelioLM.TelePracticeService";
}
