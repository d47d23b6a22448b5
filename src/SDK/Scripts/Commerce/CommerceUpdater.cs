using UnityEngine;
using MIVIZA.Common;
using MIVIZA.Data;
using MIVIZA.Data.Base;

namespace MIVIZA.Commerce {
    public class CommerceUpdater : AbstractUpdater {
        protected override void RefreshData() {
        }
    }
}
