namespace DataTable
{
	// The player's basic info on the main menu (nickname, league, last dungeon, deck portrait, gold/rune/tickets,
	// regen time and 2x items): Refresh redraws all of it from PlayerPawn.
	public class BasicInfo
	{
		private static BasicInfo _instance = null;

		public static BasicInfo Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new BasicInfo();
				}
				return _instance;
			}
		}

		public void Refresh()
		{
			SceneManager.Instance.SetMainUserInfo();
			SceneManager.Instance.SetLeagueInfo();
			SceneManager.Instance.SetLastDungeonInfo();
			SceneManager.Instance.SetPlayDeckImage();
			SceneManager.Instance.RefreshGameUserInfo();

			if (SceneManager.Instance.BasicBackScene != null)
			{
				SceneManager.Instance.BasicBackScene.RefreshAll();
			}
		}
	}
}
