/// <summary>
/// Settings for one UICommonPopWindow.Open call; a message of "input" selects prompt mode.
/// </summary>
public class UICommonPopWindowInfo
{
    public string title;
    public string message;
    public string textBtnName_Ok;
    public string textBtnName_Cancel;
    public Handler callBack;
}
