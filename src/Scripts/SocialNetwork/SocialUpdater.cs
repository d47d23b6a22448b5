/*
 * Supplies the updater type that SocialNetworkController's Module base requires.
 */
namespace MIVIZA.SocialNetwork
{
	public class SocialUpdater : Common.AbstractUpdater {

		#region implemented abstract members of AbstractUpdater

		protected override void RefreshData ()
		{
		}

		#endregion
	}
}
