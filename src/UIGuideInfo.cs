/// <summary>
/// Carries the text, the mask flag and the click callback that UIGuide.Open reads.
/// </summary>
public class UIGuideInfo
{
    public Handler callBack;
    public string description;
    public bool showMask;
}
