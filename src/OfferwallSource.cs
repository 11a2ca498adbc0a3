/// <summary>
/// Three offerwall provider names kept as serializable enum values.
/// </summary>
[System.Serializable]
public enum OfferwallSource
{
	TapJoy,
	SponsorPay,
	POPcorn
}
