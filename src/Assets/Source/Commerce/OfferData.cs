using MIVIZA.Common;
using MIVIZA.Common.Inspector;
using UnityEngine;

namespace MIVIZA
{
    public class OfferData
    {
        public UnityEngine.Events.UnityAction<int> addCredites;
    }
}
