/// <summary>
/// Serializable record pairing a code with fish, coin and cookie amounts.
/// </summary>
[System.Serializable]
public class RedeemRecord
{
    public int fish;
    public int coins;
    public int cookies;
    public string code;
    public bool redeem;
}
