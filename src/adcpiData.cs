/// <summary>
/// One row of the offers worksheet: Ads is "unityad", "admob" or an app's package name.
/// </summary>
public class adcpiData
{
    public string Ads { get; set; }
    public string Icon { get; set; }
    public string Idx { get; set; }
    public int Reward { get; set; }
    public int Rewardtype { get; set; }
    public float Time { get; set; }
    public string Ko { get; set; }
    public string En { get; set; }
    public string Ja { get; set; }
    public string Ct { get; set; }
    public string Cs { get; set; }
    public string De { get; set; }
    public string Es { get; set; }
    public string Fr { get; set; }
    public string Hi { get; set; }
    public string Id { get; set; }
    public string It { get; set; }
    public string Pt { get; set; }
    public string Ru { get; set; }
    public string Th { get; set; }
    public string Tr { get; set; }
    public string Vi { get; set; }
}
