/*
 * Plugs commerce into the shared updater with a refresh step that does nothing.
 */
using UnityEngine;
using MIVIZA.Common;

namespace MIVIZA.Commerce {
    public class CommerceUpdater : AbstractUpdater {
        protected override void RefreshData() {
        }
    }
}
