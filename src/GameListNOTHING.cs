/// <summary>
/// Game list whose back button returns straight to the main menu.
/// </summary>
public class GameListNOTHING : GameList
{
	public GameListNOTHING()
        :
        base()
    {}

	public override void MainBackBtnClick()
    {
        MenuMain.instance.onGoToMain();
    }
}
