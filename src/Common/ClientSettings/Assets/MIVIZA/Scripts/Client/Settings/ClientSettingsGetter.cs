/// <summary>
/// Данный скрипт реализует доступ к настройкам клиентского модуля (MIVIZA/Settings/Components)
/// На данный момент доступны следующие методы:
/// 
/// ClientSettings.ActionsDictonary - вернет лист событий (Enum ACTION) и сцен в которых они должны выполниться
/// ClientSettings.ListClientManagers - вернет лист менеджеров (Enum CLIENT_MANAGER) которые вы используете
/// </summary>
namespace MIVIZA.Client.Settings
{
	public class ClientSettingsGetter
	{
		public static ClientDataSettings getSettings(PLATFORM platform)
		{
			return 
				new ClientDataSettings()
				{
					Actions = ClientSettings.ActionsDictonary,
					Managers = ClientSettings.ListClientManagers
				};
		}
	}
}
